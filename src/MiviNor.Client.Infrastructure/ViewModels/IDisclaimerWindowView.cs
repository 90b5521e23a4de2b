/*
 * Disclaimer window view that can be shown without blocking or as a modal dialog, hidden, or
 * closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public interface IDisclaimerWindowView : IView
    {
        void Show();
        bool? ShowDialog();
        void Hide();
        void Close();
    }
}
