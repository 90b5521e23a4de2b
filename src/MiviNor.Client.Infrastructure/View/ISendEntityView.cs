/*
 * Dialog view that can be shown modally, hidden without closing, or closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    public interface ISendEntityView: IView
    {
        bool? ShowDialog();
        void Hide();
        void Close();
    }
}
