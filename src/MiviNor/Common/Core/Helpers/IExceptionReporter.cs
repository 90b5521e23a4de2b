using System;

namespace MiviNor.Common.Core.Helpers
{
    /// <summary>
    /// Takes exceptions caught where nobody can handle them, to show or log them.
    /// </summary>
    public interface IExceptionReporter
    {
        void ReportException(Exception ex);
    }
}
