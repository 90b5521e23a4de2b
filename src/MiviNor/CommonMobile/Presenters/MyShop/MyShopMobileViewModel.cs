/*
 * Tabbed mobile view model for the workshop screen that mirrors the tab selected in the wrapped
 * shop details view model. The constructor sets up a navigation bar with one localized item.
 * Initialize subscribes to property changes first, then copies the visible tabs and builds the
 * child for the current tab. Each later CurrentViewModel change builds a new child synchronously
 * from a presenter or a container-resolved mobile view model, and an unrecognized tab type throws.
 * Close closes the child through the base class and then lets the wrapped model leave.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.CommonMobile.Presenters.MyWorkholdings;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.View_Models.MyShop;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Inventory;

namespace MiviNor.CommonMobile.Presenters.MyShop
{
    public class MyShopMobileViewModel : TabbedViewModelBase, IModelWithDalViewModel
    {
        /// <summary>
        /// This string is matched against PropertyChangedEventArgs.PropertyName in
        /// DalPropertyChanged.
        /// </summary>
        private static readonly String CurrentViewModelPropertyName = "CurrentViewModel";

        private IWorkflowAggregator _workflowAggregator;

        public MyShopDetailsViewModel DalViewModel { get; set; }

        MiviNor._Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get { return DalViewModel; }
        }
        
        public MyShopMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
            // The bar is built before Initialize, so it exists even if Initialize is never called.
            NavigationBarModel = new NavigationBarModel
            {
                NewUINavigation = true,
                Items = 
                {
                    new NavigationBarItem
                    {
                        Text = Resource.MyWorkshop
                    }
                }
            };
        }

        public void Initialize(MyShopDetailsViewModel viewModel)
        {
            DalViewModel = viewModel;
            // Subscribing before the tabs and the first child are built means a CurrentViewModel
            // change raised during the following steps also triggers a rebuild.
            SubscribeToDalModelPropertyChanged(DalViewModel);

            Tabs = new ObservableCollection<MenuBarItemViewModel>(DalViewModel.MenuBarItems.Where(x => x.Visible));
            UpdateCurrentViewModel();
        }

        private void UpdateCurrentViewModel()
        {
            // A null current tab returns early, which also means the exception at the end always
            // has an instance to call GetType on.
            if (DalViewModel.CurrentViewModel == null)
            {
                return;
            }

            if (DalViewModel.CurrentViewModel is MachinesViewModel)
            {
                // Machines is the only tab built through a presenter's CreateModel; the other tabs
                // resolve a mobile view model and call Initialize on it.
                var machinesListModel = _workflowAggregator.Container.Resolve<MachinesListPresenter>().CreateModel((MachinesViewModel)DalViewModel.CurrentViewModel);
                CurrentViewModel = machinesListModel;
                return;
            }

            if (DalViewModel.CurrentViewModel is MyToolsLibraryViewModel)
            {
                // A new instance is resolved from the container on each switch, and assigning
                // CurrentViewModel closes the previous child.
                var myToolAssembliesMobileViewModel = _workflowAggregator.Container.Resolve<MyToolsMobileViewModel>();
                myToolAssembliesMobileViewModel.Initialize((MyToolsLibraryViewModel)DalViewModel.CurrentViewModel);
                CurrentViewModel = myToolAssembliesMobileViewModel;
                return;
            }

            if (DalViewModel.CurrentViewModel is MyWorkholdingsViewModel)
            {
                var myWorkholdingAssembliesMobileViewModel = _workflowAggregator.Container.Resolve<MyWorkholdingMobileViewModel>();
                myWorkholdingAssembliesMobileViewModel.Initialize((MyWorkholdingsViewModel) DalViewModel.CurrentViewModel);
                CurrentViewModel = myWorkholdingAssembliesMobileViewModel;
                return;
            }

            if (DalViewModel.CurrentViewModel is MyInventoryViewModel)
            {
                var myInventoryMobileViewModel = _workflowAggregator.Container.Resolve<MyInventoryMobileViewModel>();
                myInventoryMobileViewModel.Initialize((MyInventoryViewModel) DalViewModel.CurrentViewModel);
                CurrentViewModel = myInventoryMobileViewModel;
                return;
            }
    
            // Any type not matched above ends up here, so a tab of type Foo produces the message
            // "Tab not supported: Foo".
            throw new InvalidProgramException("Tab not supported: " + DalViewModel.CurrentViewModel.GetType().Name);

        }

        protected override void DalPropertyChanged(Object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == CurrentViewModelPropertyName)
            {
                // Only CurrentViewModel changes rebuild the child, after the base handler has run.
                UpdateCurrentViewModel();
            }
        }

        public override Task Close()
        {
            // Base Close clears the child and starts closing it before Leave is called on the
            // wrapped model.
            var task = base.Close();
            // If Initialize never ran, DalViewModel is null and Leave is skipped.
            DalViewModel?.Leave();
            return task;
        }
    }
}
