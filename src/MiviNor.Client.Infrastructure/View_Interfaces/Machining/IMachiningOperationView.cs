using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View_Interfaces.Machining
{
    /// <summary>
    /// View showing the results of one machining operation.
    /// </summary>
    public interface IMachiningOperationView : IView
    {
    }
}
