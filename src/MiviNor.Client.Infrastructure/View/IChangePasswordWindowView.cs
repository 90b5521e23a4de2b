/*
 * Window view that is shown as a modal dialog with a nullable result and can be closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    public interface IChangePasswordWindowView : IView
    {
        bool? ShowDialog();
        void Close();
    }
}
