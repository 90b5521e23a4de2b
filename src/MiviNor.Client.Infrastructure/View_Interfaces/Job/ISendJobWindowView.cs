using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View_Interfaces.Job
{
    /// <summary>
    /// Window that sends a job or orders to other users, shown modally.
    /// </summary>
    public interface ISendJobWindowView : IView
    {
        bool? ShowDialog();
        void Hide();
        void Close();
    }
}
