/*
 * Wraps the DAL orders management model in a tabbed mobile screen. Initialize copies the DAL tabs
 * into an observable collection and builds an order collection mobile model for the DAL's current
 * view model, rebuilding it each time a CurrentViewModel change arrives. Close also makes the DAL
 * model leave.
 */
namespace MiviNor.CommonMobile.Presenters.MyShop
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using MiviNor.Client.Infrastructure.View_Models.Order;
    using MiviNor.Client.Infrastructure.ViewModels;
    using MiviNor.CommonMobile.Events;
    using MiviNor.CommonMobile.Helpers;
    using MiviNor.CommonMobile.Interfaces;
    using MiviNor.CommonMobile.Models;
    using MiviNor.CommonMobile.Presenters.ECommerce;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor._Stubs; 
    using MiviNor.MobilePresenters.Models.UiModelsBase;

    public class CartManagementMobileViewModel : TabbedViewModelBase, IModelWithDalViewModel, IClosingAwareModel
    {
        /// <summary>
        /// The string produced here is "CurrentViewModel", which matches the DAL model's property
        /// of the same name when DalPropertyChanged compares names.
        /// </summary>
        private static readonly string CurrentViewModelPropertyName = nameof(CartManagementMobileViewModel.CurrentViewModel);

        private readonly IWorkflowAggregator _workflowAggregator;

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => this.DalViewModel;

        public OrdersManagementViewModel DalViewModel { get; set; }
 
        public CartManagementMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            this._workflowAggregator = workflowAggregator;

            this.NavigationBarModel = new NavigationBarModel { NewUINavigation = true, Items = { new NavigationBarItem { Text = Resource.ShoppingCartManagementTitle } } };
        }

        public void Initialize(OrdersManagementViewModel viewModel)
        {
            DalViewModel = viewModel;

            this.SubscribeToDalModelPropertyChanged(viewModel);

            // The tabs are copied at initialization time, so later changes to the DAL's Tabs
            // collection are not reflected here.
            this.Tabs = new ObservableCollection<MenuBarItemViewModel>(this.DalViewModel.Tabs);

            this.UpdateCurrentViewModel();
        }

        protected override void DalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // The base handling runs first, so tab-level changes are processed before the current
            // page is rebuilt.
            base.DalPropertyChanged(sender, args);

            if (args.PropertyName == CurrentViewModelPropertyName)
            {
                this.UpdateCurrentViewModel();
            }
        }

        /// <summary>
        /// A null current view model keeps whatever page is already shown. Otherwise a new wrapper
        /// is built on every call, and the cast throws an InvalidCastException if the DAL's current
        /// view model is not an OrderCollectionViewModel.
        /// </summary>
        private void UpdateCurrentViewModel()
        {
            if (this.DalViewModel.CurrentViewModel == null)
            {
                return;
            }

            var viewModel = new OrderCollectionMobileViewModel(this._workflowAggregator);
            viewModel.Initialize((OrderCollectionViewModel)this.DalViewModel.CurrentViewModel);
            this.CurrentViewModel = viewModel;
        }

        /// <summary>
        /// The base task is returned without awaiting it, so Leave runs as soon as the base Close
        /// has started, not after it finishes.
        /// </summary>
        public override Task Close()
        {
            var result = base.Close();
            this.DalViewModel?.Leave();
            return result;
        }
    }
}
