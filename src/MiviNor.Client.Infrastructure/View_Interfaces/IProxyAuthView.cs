/*
 * Proxy authentication view that is shown as a modal dialog and can be closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View_Interfaces
{
    public interface IProxyAuthView: IView
    {
        bool? ShowDialog();
        void Close();

    }
}
