using System;

namespace MiviNor.Common.Core.Helpers
{
    /// <summary>
    /// A view model that shows the exception of a failed background task.
    /// </summary>
    public interface IExceptionReportingModel
    {
        Exception ExecuteAsyncException { get; set; }
    }
}
