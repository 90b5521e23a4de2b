/*
 * View that, beyond its data context, can bind its commands when asked to.
 */
using System.Waf.Applications;

namespace MiviNor.Client.Infrastructure.View
{
    public interface IActivityHeaderView: IView
    {
        void BindCommands();
    }
}
