/*
 * Backs the user menu and header of the mobile task panel by exposing branding, logo, notification
 * and shopping-cart values for binding. Most values are computed live from the workflow
 * aggregator, the global ClientBranding and the ActivityHeaderViewModel taken from the header
 * view's DataContext, so the presenter keeps bindings current by re-raising property changes.
 * Header changes arrive through ActivityHeaderPropertyChanged, and each DalScreenChangedEvent runs
 * RefreshBrandComboboxState. Choosing a brand switches the aggregator's current branding, and
 * GetItems builds the sign-in or account entries from the current user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Enumerations;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using Logger = MiviNor.Client.Infrastructure.Logger;
using Brand = MiviNor.Enumerations.Enum.Brand;
using MiviNor.CommonMobile.Models;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using MiviNor.CommonMobile.Presenters.ECommerce;
using MiviNor.CommonMobile.Presenters.MyShop;
using TinyMessenger;

namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    public class UserMenuPresenter : NotifyObject
    {
        #region Fields

        private readonly IWorkflowAggregator _workflowAggregator;
        private BrandComboboxItem _selectedBrand;
        private TaskPanelViewModel _taskPanelViewModel;
        private SimpleCommand _brandButtonClickCommand;
        #endregion

        #region Properties

        public ActivityHeaderViewModel ActivityHeaderViewModel { get; set; }

        public NavigationBarModel NavigationBarModel { get; set; }

        //Notification
        public bool IsNotificationIconVisible
        {
            get { return ActivityHeaderViewModel.IsNotificationVisible; }
        }

        public string NotificationIcon
        {
            get { return "/Icons/FromDesktop/bell.png"; }
        }

        public string NumberOfNotifications
        {
            get { return ActivityHeaderViewModel.NumberOfNotifications; }
        }

        //Logo
        public string Logo
        {
            // Null when the aggregator has no current branding, whereas CustomLogo and SubLogo
            // return an empty string while hidden.
            get { return _workflowAggregator.CurrentBranding?.Logo; }
        }

        //Custom Logo
        public string CustomLogo
        {
            get { return CustomLogoVisible ? _workflowAggregator.CurrentBranding?.CustomLogo : ""; }
        }

        public int CustomLogoHeight
        {
            // Falls back to 0 when there is no current branding.
            get { return _workflowAggregator.CurrentBranding?.CustomLogoHeight ?? 0; }
        }

        public bool CustomLogoVisible
        {
            get
            {
                // Without active resources or a selected brand, the custom logo stays hidden
                // whatever page is active.
                if (ClientBranding.Instance.ActiveResouces == null || ClientBranding.Instance.SelectedBrand == null)
                    return false;
                // MiviNor2016 shows the custom logo only on the welcome page; ToolItemToEZaccess1
                // also shows it on search lists, artwork pages and tool assembly pages. Other
                // brands never show it.
                if ((ClientBranding.Instance.SelectedBrand.Brand == Brand.MiviNor2016 && PresentationController.ActiveViewModel is WelcomePageViewModel) ||
                    (ClientBranding.Instance.SelectedBrand.Brand == Brand.ToolItemToEZaccess1 && (PresentationController.ActiveViewModel is WelcomePageViewModel ||
                                                                                                  PresentationController.ActiveViewModel is ISearchListViewModel ||
                                                                                                  PresentationController.ActiveViewModel
                                                                                                      is ToolItemArtworkPageViewModel ||
                                                                                                  PresentationController.ActiveViewModel is ToolAssemblyPageViewModel)))
                    return true;
                return false;
            }
        }

        //Sub Logo
        public string SubLogo
        {
            get { return SubLogoVisible ? _workflowAggregator.CurrentBranding?.SubLogo : ""; }
        }

        public bool SubLogoVisible
        {
            // The sub logo appears only for the MiviNor brand, and only while the brand switcher
            // is displayed.
            get { return _workflowAggregator.CurrentBrand == Brand.MiviNor && BrandComboboxVisible; }
        }
        /// <summary>
        /// RefreshBrandComboboxState mirrors this branding's selected brand into SelectedBrand,
        /// while the logos come from CurrentBranding, which the SelectedBrand setter changes.
        /// </summary>
        public ClientBranding DalBranding => _workflowAggregator.DalBranding;
        public bool BrandComboboxVisible => ActivityHeaderViewModel.IsBrandDisplaySupported;
        public bool BrandComboboxEnabled => ActivityHeaderViewModel.CanSwitchBrand;
        public bool BrandLogoOrComboboxVisible => BrandLogoVisible || BrandComboboxVisible;

        public bool BrandLogoVisible => ActivityHeaderViewModel.IsLogoVisible;
        
        public BrandComboboxItem SelectedBrand
        {
            get => _selectedBrand;
            set
            {
                _selectedBrand = value;
                // Setting null clears only the selection: CurrentBranding keeps its last value,
                // but the change is still announced.
                if (value != null)
                    _workflowAggregator.CurrentBranding = _workflowAggregator.GetBrandingForBrand(value.Brand);

                RaisePropertyChanged(() => SelectedBrand);
            }
        }

        public SimpleCommand BrandButtonClickCommand
        {
            // Created on first access; it can execute only while the header reports
            // CanSwitchBrand, and ActivityHeaderPropertyChanged asks it to re-query when that flag
            // changes.
            get { return _brandButtonClickCommand ?? (_brandButtonClickCommand = new SimpleCommand(BrandButtonClickHandler, o => BrandComboboxEnabled)); }
        }

        public void BrandButtonClickHandler(object o)
        {
            _workflowAggregator.ShowBrandSwitchingFromStartScreenOrNavigationBar();
        }

        /// <summary>
        /// Assigned only when the header's ShoppingCartMode changes; the setter raises no
        /// notification, so bindings see a new header only when a ShoppingCartHeader change is
        /// raised explicitly.
        /// </summary>
        public ShoppingCartHeader ShoppingCartHeader { get; private set; }
        
        #endregion

        #region Constructors

        public UserMenuPresenter(IWorkflowAggregator workflowAggregator, ActivityHeaderView activityHeaderView, ITinyMessengerHub hub, TaskPanelViewModel taskPanelViewModel)
        {
            {
                _taskPanelViewModel = taskPanelViewModel;
                _workflowAggregator = workflowAggregator;
                // The view's DataContext must already be an ActivityHeaderViewModel; any other
                // type makes this cast throw.
                ActivityHeaderViewModel = (ActivityHeaderViewModel) activityHeaderView.DataContext;
                // The add and remove lambdas capture this local, so they keep referring to the
                // header view model present at construction even if the property is reassigned
                // later.
                var activityHeaderViewModel = ActivityHeaderViewModel;
                this.SetPropertyChangedHandler(e =>
                    {
                        activityHeaderViewModel.PropertyChanged += e;
                    },
                    e =>
                    {
                        activityHeaderViewModel.PropertyChanged -= e;
                    }, ActivityHeaderPropertyChanged);

                // This subscription uses the global EventAggregator hub, not the injected one;
                // after each screen model calculation the cart header is re-announced on the UI
                // thread while IsShoppingCartHeader holds.
                EventAggregator.Hub.Subscribe<NewScreenModelCalculationCompleteEvent>(s =>
                {
                    if (IsShoppingCartHeader)
                        TaskHelper.BeginInvokeOnUIThread(() => { RaisePropertyChanged("ShoppingCartHeader"); });
                });
            }

            // Runs after the fields and the header view model are assigned, because the properties
            // it announces and the DalBranding it reads depend on them.
            RefreshBrandComboboxState();

            hub.Subscribe<DalScreenChangedEvent>(DalScreenChangedEventHandler);
            hub.Subscribe<NewScreenModelCalculationCompleteEvent>(UpdateNavigationBar);
            hub.Subscribe<UpdateNavigationBarEvent>(UpdateNavigationBar);
        }

        private static void ActivityHeaderPropertyChanged(UserMenuPresenter host, object sender, PropertyChangedEventArgs e)
        {
            // Each mode change builds a fresh header. The UI is told at once only when the cart
            // header is shown; otherwise a later NewScreenModelCalculationCompleteEvent announces
            // it once IsShoppingCartHeader holds.
            if (e.PropertyName == "ShoppingCartMode")
            {
                host.ShoppingCartHeader = new ShoppingCartHeader(host._workflowAggregator, host.ActivityHeaderViewModel.ShoppingCartMode);
                if (host.IsShoppingCartHeader)
                    TaskHelper.BeginInvokeOnUIThread(() => { host.RaisePropertyChanged("ShoppingCartHeader"); });
            }
            else if (e.PropertyName == "CanSwitchBrand")
            {
                // The switching permission drives both the bound enabled flag and the command's
                // CanExecute, so both are refreshed.
                host.RaisePropertyChanged(() => host.BrandComboboxEnabled);
                host.BrandButtonClickCommand.RaiseCanExecuteChanged();
            }
        }

        private void UpdateNavigationBar(NewScreenModelCalculationCompleteEvent obj)
        {
        }


        private void UpdateNavigationBar(UpdateNavigationBarEvent obj)
        {
            // A null event, or one without content, is ignored and the previous model is kept; the
            // assignment raises no change notification.
            if (obj?.Content == null)
                return;
            NavigationBarModel = obj.Content;
        }

        /// <summary>
        /// True only when the shopping cart is selected in the task panel and the aggregator's
        /// current view model is neither a NoOrderShoppingCartMobileViewModel nor a
        /// CartManagementMobileViewModel.
        /// </summary>
        public bool IsShoppingCartHeader => _taskPanelViewModel.IsShoppingCartSelected 
                                            && !(_workflowAggregator.CurrentViewModel as NoOrderShoppingCartMobileViewModel is NoOrderShoppingCartMobileViewModel) 
                                            && !(_workflowAggregator.CurrentViewModel as CartManagementMobileViewModel is CartManagementMobileViewModel);
        #endregion

        private void DalScreenChangedEventHandler(DalScreenChangedEvent obj)
        {
            // A screen change can alter which brand controls and logos apply and whether
            // notifications show, so both are re-announced.
            RefreshBrandComboboxState();
            RaisePropertyChanged(() => IsNotificationIconVisible);
        }


        public void RefreshBrandComboboxState()
        {
            // Each of these values is a computed getter over the header, ClientBranding or the
            // current branding, so it has to be announced explicitly.
            RaisePropertyChanged(() => BrandComboboxVisible);
            RaisePropertyChanged(() => BrandComboboxEnabled);
            
            RaisePropertyChanged(() => BrandLogoVisible);
            RaisePropertyChanged(() => BrandLogoOrComboboxVisible);
            RaisePropertyChanged(() => SubLogoVisible);
            RaisePropertyChanged(() => SubLogo);
            RaisePropertyChanged(() => CustomLogoVisible);
            RaisePropertyChanged(() => CustomLogoHeight);
            RaisePropertyChanged(() => CustomLogo);
            RaisePropertyChanged(() => Logo);
            RaisePropertyChanged(() => BrandButtonClickCommand);
            BrandButtonClickCommand.RaiseCanExecuteChanged();

            // Writes the field directly, bypassing the setter, so CurrentBranding is not
            // reassigned. A new item is stored each time, but the change is announced only when
            // the brand differs. For example, previous MiviNor and DAL MiviNor is silent, while a
            // null previous item or another brand raises it. With no DAL brand, the old selection
            // stays.
            var previousCombobxItem = SelectedBrand;
            if (DalBranding.SelectedBrand != null)
            {
                var firstBrand = DalBranding.SelectedBrand.Brand;
                _selectedBrand = new BrandComboboxItem(firstBrand);
                if (previousCombobxItem == null || previousCombobxItem.Brand != _selectedBrand.Brand)
                    RaisePropertyChanged(() => SelectedBrand);
            }
        }

        /// <summary>
        /// Builds a new list on each call. It is empty when there is no user, holds a single Login
        /// entry for a guest, and holds My Account, subtitled with the display name, plus Log Out
        /// for a signed-in user.
        /// </summary>
        public List<TaskPanelSubmenuItem> GetItems()
        {
            var user = _workflowAggregator.User;
            var items = new List<TaskPanelSubmenuItem>();
            if (user != null)
            {
                if (user.IsGuest)
                    items.Add(new TaskPanelSubmenuItem(Common.ClientLocalizableResources.Resource.Login, "/Icons/FromDesktop/user.png", sender =>
                    {
                        _workflowAggregator.ShowSignInPopupAndRedirectToStartScreenIfSucceeded();
                    }));
                else
                {
                    items.Add(new TaskPanelSubmenuItem(Common.ClientLocalizableResources.Resource.MyAccount, "/Icons/FromDesktop/usersettings.png", sender => { _workflowAggregator.Activity.UserManagementActions.ShowUserManagement(); })
                    {
                        SubTitle = user.Info.DisplayName
                    });

                    items.Add(new TaskPanelSubmenuItem(Common.ClientLocalizableResources.Resource.LogOut, "/Icons/FromDesktop/userlogout.png", sender => _workflowAggregator.SignOut()));
                }
            }

            return items;
        }
        
                
        /// <summary>
        /// Equality and the hash depend only on Brand, so two items for the same brand are equal
        /// even if Title or Image differ; this constructor leaves Title null.
        /// </summary>
        public class BrandComboboxItem
        {
            public string Image { get; set; }

            public string Title { get; set; }

            public Brand Brand { get; set; }

            public BrandComboboxItem(Brand brand)
            {
                // The path uses the lowercased enum name, e.g. a brand named MiviNor maps to
                // "/Icons/FromDesktop/branding/mivinor/logo.png".
                Image = $"/Icons/FromDesktop/branding/{(brand.ToString()).ToLowerInvariant()}/logo.png";
                Brand = brand;
            }

            protected bool Equals(BrandComboboxItem other)
            {
                return Brand == other.Brand;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (ReferenceEquals(this, obj))
                    return true;
                // An exact type match is required, so an instance of a derived type never equals a
                // plain BrandComboboxItem.
                if (obj.GetType() != GetType())
                    return false;
                return Equals((BrandComboboxItem) obj);
            }

            public override int GetHashCode()
            {
                // The enum's underlying integer serves as the hash, which matches Equals comparing
                // Brand alone.
                return (int) Brand;
            }
        }
    }
}
