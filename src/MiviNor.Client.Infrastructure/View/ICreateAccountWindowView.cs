using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    /// <summary>
    /// Account-creation window; IsModal lets callers know whether ShowDialog or a non-modal show
    /// opened it.
    /// </summary>
    public interface ICreateAccountWindowView: IView
    {
        bool? ShowDialog();
        void Close();

        /// <summary>
        /// Indicates whether the window was opened in modal mode
        /// </summary>
        bool IsModal{get;set;}
    }
}
