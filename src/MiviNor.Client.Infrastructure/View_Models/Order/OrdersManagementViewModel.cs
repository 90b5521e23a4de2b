/*
 * Runs a two-tab orders screen where one tab shows open carts and the other placed orders. A tab
 * click goes through an outer handler, which calls Leave to clear both selections when the clicked
 * tab is not already selected. It then goes through an inner handler, which marks that tab
 * selected and puts a new OrderCollectionViewModel into CurrentViewModel. The setter raises change
 * notification and calls Enter on the new pane when it implements IViewEnterOrLeave. Entering the
 * activity goes to the open-carts tab.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class OrdersManagementViewModel : ActivityViewModel
    {
        #region Fields
        NotifyObject _currentViewModel;
        List<MenuBarItemViewModel> _tabs;
        private readonly MenuBarItemViewModel _openOrdersViewModel;
        private readonly MenuBarItemViewModel _placedOrdersViewModel;
        #endregion

        #region Methods

        /// <summary>
        /// Clicking the tab that is already selected skips Leave, so its flag stays set and the
        /// inner handler returns without rebuilding the pane.
        /// </summary>
        private void OnOpenCartsClickHandler(MenuBarItemViewModel obj)
        {
            if (_openOrdersViewModel.IsSelected == false)
                Leave();
            OnOpenCartsClickHandler_(obj);
        }

        private void OnPlacedOrdersClickHandler(MenuBarItemViewModel obj)
        {
            if (_placedOrdersViewModel.IsSelected == false)
                Leave();
            OnPlacedOrdersClickHandler_(obj);
        }
        #endregion

        #region Properties

        public NotifyObject CurrentViewModel
        {
            get { return _currentViewModel; }
            private set
            {
                // Tab switches always create a new pane, so this check only stops a repeated
                // assignment of the same instance from calling Enter again.
                if (_currentViewModel != value)
                {
                    _currentViewModel = value;
                    RaisePropertyChanged(() => CurrentViewModel);
                    var viewModel = _currentViewModel as IViewEnterOrLeave;
                    if (viewModel != null)
                    {
                        var context = GetDispatcherContext();
                        // Off the dispatcher thread, Enter is queued with BeginInvoke and runs
                        // later, after the setter has returned.
                        if (!context.CheckAccess())
                            context.BeginInvoke(new Action(() => viewModel.Enter(null)));
                        else
                            viewModel.Enter(null);
                    }
                }
            }
        }

        public List<MenuBarItemViewModel> Tabs
        {
            get { return _tabs; }
            set
            {
                _tabs = value;
                RaisePropertyChanged(() => Tabs);
            }
        }

        #endregion

        private void OnOpenCartsClickHandler_(MenuBarItemViewModel obj)
        {
            // This guard relies on Leave having cleared the flag first; otherwise a second
            // selection of the same tab does nothing.
            if (_openOrdersViewModel.IsSelected)
                return;
            _openOrdersViewModel.IsSelected = true;
            // A new collection view model is built on every switch, so the previous pane's state
            // is not reused.
            CurrentViewModel = new OrderCollectionViewModel(this, OrderManagementPane.OpenCarts);
        }

        private void OnPlacedOrdersClickHandler_(MenuBarItemViewModel obj)
        {
            if (_placedOrdersViewModel.IsSelected)
                return;
            _placedOrdersViewModel.IsSelected = true;
            CurrentViewModel = new OrderCollectionViewModel(this, OrderManagementPane.PlacedOrders);
        }

        /// <summary>
        /// Both tabs start unselected and in display order, open carts first; no pane exists until
        /// Enter or a click runs.
        /// </summary>
        public OrdersManagementViewModel(IContext context) : base(context)
        {
            _tabs = new List<MenuBarItemViewModel>();
            _openOrdersViewModel = new MenuBarItemViewModel(null)
            {
                UniqueId = "OpenCartsTabButton",
                Name = Resource.OpenCarts,
                Visible = true,
                Image = StaticImageResource.BlackShoppingCart,
                ClickAction = OnOpenCartsClickHandler
            };
            _tabs.Add(_openOrdersViewModel);
            _placedOrdersViewModel = new MenuBarItemViewModel(null)
            {
                UniqueId = "PlacedOrdersTabButton",
                Name = Resource.PlacedOrders,
                Visible = true,
                Image = StaticImageResource.BlackHistoryIcon,
                ClickAction = OnPlacedOrdersClickHandler
            };
            _tabs.Add(_placedOrdersViewModel);
        }

        public override void Enter(object obj)
        {
            OnOpenCartsClickHandler(_openOrdersViewModel);
        }

        /// <summary>
        /// Clearing both flags lets the next inner handler pass its guard and rebuild the pane.
        /// </summary>
        public override void Leave()
        {
            if (_placedOrdersViewModel != null)
                _placedOrdersViewModel.IsSelected = false;
            if (_openOrdersViewModel != null)
                _openOrdersViewModel.IsSelected = false;
        }
    }
}
