/*
 * Holds the data-layer view model of a shopping cart that has no order, along with a navigation
 * bar titled with the localized shopping cart text. The constructor only stores the injected
 * services. Initialize must run before NavigationBarModel is read, because that property is set
 * nowhere else.
 */
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Models.UiModelsBase;
namespace MiviNor.CommonMobile.Presenters.ECommerce
{
    public class NoOrderShoppingCartMobileViewModel : ModelBase, IModel
    {
        public NoOrderShoppingCartViewModel DalViewModel { get; set; }
        public NavigationBarModel NavigationBarModel { get; private set; }
        private readonly INavigationBarModelProducer2 _navigationBarModelProducer2;
        private readonly IWorkflowAggregator _workflowAggregator;

        public NoOrderShoppingCartMobileViewModel(INavigationBarModelProducer2 navigationBarModelProducer2, IWorkflowAggregator workflowAggregator)
        {
            _navigationBarModelProducer2 = navigationBarModelProducer2;
            _workflowAggregator = workflowAggregator;
        }

        /// <summary>
        /// Each call builds a new bar with one cart item, replacing any earlier bar instead of
        /// adding to it.
        /// </summary>
        public void Initialize(NoOrderShoppingCartViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            NavigationBarModel = new NavigationBarModel
            {
                NewUINavigation = true,
                Items = { new NavigationBarItem { Text = Resource.ShoppingCart } }
            };
        }
    }
}
