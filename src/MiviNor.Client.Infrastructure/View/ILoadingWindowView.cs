/*
 * Window view that is shown without blocking and is later closed.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    public interface ILoadingWindowView:IView
    {
        void Show();
        void Close();
    }
}
