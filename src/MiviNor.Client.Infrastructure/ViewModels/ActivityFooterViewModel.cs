/*
 * Binds an IActivityFooterView to a view model that adds no state or behaviour of its own.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System.Waf.Applications;

    using WelnoVan.Views;

    public class ActivityFooterViewModel : ViewModel<IActivityFooterView>
    {
        public ActivityFooterViewModel(IActivityFooterView view)
            : base(view)
        {
        }
    }
}
