/*
 * Tabbed user-account screen over a UserManagementViewModel. Initialize takes the wrapped model's
 * visible menu items as tabs and picks the initial content. It also wraps each tab's click action
 * so that every tab is deselected before the original action runs. Whenever the wrapped model's
 * CurrentViewModel changes, UpdateCurrentViewModel builds the matching mobile model. That keeps
 * the page content following the data layer's navigation.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Client;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Helpers;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class UserPreferencesMobileViewModel : TabbedViewModelBase, IModelWithDalViewModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        public UserManagementViewModel DalViewModel { get; set; }

        #region IModelWithDalViewModel Implementation

        _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;

        #endregion

        public UserPreferencesMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;

            NavigationBarModel = new NavigationBarModel
            {
                NewUINavigation = true,
                Items = { new NavigationBarItem {Text = Resource.UserAccount } },
            };
        }

        public void Initialize(UserManagementViewModel viewModel)
        {
            DalViewModel = viewModel;
            SubscribeToDalModelPropertyChanged(viewModel);

            // Snapshot taken once: items hidden later stay in Tabs, and items made visible later
            // never appear.
            Tabs = new ObservableCollection<MenuBarItemViewModel>(DalViewModel.MenuBarItems.Where(x => x.Visible));

            foreach (var item in Tabs)
            {
                // The original action is captured per item before being replaced, so the wrapper
                // can chain to it.
                var oldClickAction = item.ClickAction;
                item.ClickAction = x =>
                {
                    // Every tab is deselected first, leaving the original action to mark its own
                    // tab as selected.
                    foreach (var t in Tabs)
                    {
                        t.IsSelected = false;
                    }

                    oldClickAction(x);
                };
            }

            UpdateCurrentViewModel();
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);

            // Only CurrentViewModel changes rebuild the content; other notifications are left to
            // the base handler.
            if (args.PropertyName == nameof(UserManagementViewModel.CurrentViewModel))
            {
                UpdateCurrentViewModel();
            }
        }

        void UpdateCurrentViewModel()
        {
            // With no data-layer content, the current mobile content is kept as it is.
            if (DalViewModel.CurrentViewModel == null)
                return;

            NotifyObject currentViewModel = DalViewModel.CurrentViewModel;

            var purchasingAccountsViewModel = currentViewModel as PurchasingAccountsViewModel;
            var generalInformationViewModel = currentViewModel as GeneralInformationViewModel;
            var inventoriesViewModel = currentViewModel as InventoriesViewModel;
            var userWorkGroupViewModel = currentViewModel as UserWorkGroupViewModel;
            var userContactListViewModel = currentViewModel as UserContactListViewModel;

            // Stays null if no case matches. For example, a CurrentViewModel of some other
            // NotifyObject type sets CurrentViewModel to null and clears the page.
            ModelBase vm = null;

            // Each change creates a new wrapper model; the previous one is replaced without Close
            // being called here.
            if (purchasingAccountsViewModel != null)
            {
                vm = new PurchasingAccountsPresenter.Model(_workflowAggregator, purchasingAccountsViewModel);
            }
            else if (generalInformationViewModel != null)
            {
                vm = new UserSettingsPresenter.UserAccountAndSecurityViewModel(_workflowAggregator, generalInformationViewModel);
            }
            else if (inventoriesViewModel != null)
            {
                vm = new InventorySystemPresenter.Model(inventoriesViewModel);
            }
            else if (userWorkGroupViewModel != null)
            {
                vm = new WorkgroupPresenter.Model(userWorkGroupViewModel);
            }
            else if (userContactListViewModel != null)
            {
                vm = new UserContactListMobileViewModel(userContactListViewModel);
            }

            CurrentViewModel = vm;
        }
    }
}
