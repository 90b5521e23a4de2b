/*
 * Drives the start of checkout for an order by swapping what Content shows: first an account
 * selection view, then either a checkout method list or a jump straight to the shopping cart,
 * depending on the chosen account's info type. UpdateData builds the account selection view and
 * reports a failure through an ExceptionMessageViewModel. AccountSelected and
 * CheckoutMethodSelected are handed to the child view models as callbacks, so control comes back
 * here after each choice. The chosen checkout method and cart mode are written onto the shared
 * order before the cart is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces.Order;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class ProceedToCheckoutViewModel : ActivityViewModel, IShoppingCartViewModel, ISupportsDataUpdate
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        private readonly List<Brand> _brands;
        private readonly IOrder _order;

        private object _content;

        public object Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value, () => Content); }
        }

        public ProceedToCheckoutViewModel(IContext context, IOrder order)
            : base(context)
        {
            _context = context;
            _activity = context.Get<IActivity>();
            _brands = order.Info.Brands;
            this._order = order;
        }

        /// <summary>
        /// Returns true when the account selection view was built and shown; on an exception,
        /// messageViewModel receives the error view model and the result is false.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            var canContinue = ShowAccountSelectionView();
            messageViewModel = null;
            if (canContinue != null) messageViewModel = canContinue;
            return canContinue == null;
        }

        public bool SupportsOwnBusyIndicator
        {
            get { return false; }
        }

        public override void Enter(object obj)
        {
            // Only records the page view and sets the wait text; the account view itself is built
            // later by UpdateData.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.PlaceOrder);
        
            WaitMessage = Resource.LoadingPurchasingAccounts;
        }

        /// <summary>
        /// Soltetor and Dalnovel Center accounts go on to choose a checkout method. Jaldetia customer
        /// accounts go straight to the cart as Customer with CommitCart. Any other account type
        /// does nothing, and the result is always false.
        /// </summary>
        private bool AccountSelected(AccountTypeViewModel selectedAccount)
        {
            if (IsPELRITOSoltetorOrDalnovelCenterAccount(selectedAccount))
				ShowCheckoutMethodView(selectedAccount);
            else if (selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt is JaldetiaCustomerAccountInfoExt)
				CheckoutMethodSelected(CheckoutMethod.Customer, ShoppingCartMode.CommitCart);
            
            return false;
        }

        /// <summary>
        /// Callback for both the checkout method view and the Jaldetia path. The cart mode and
        /// checkout method are stored on the order first, because ShowShoppingCart is given that
        /// same order. The result is always false.
        /// </summary>
        private bool CheckoutMethodSelected(CheckoutMethod checkoutMethod, ShoppingCartMode shoppingCartMode)
        {
            _order.ShoppingCartStatus = shoppingCartMode;
            _order.CheckoutMethod = checkoutMethod;
			_activity.OrderActions.ShowShoppingCart(_order);
            return false;
        }

        private object ShowAccountSelectionView()
        {
            try
            {
				var vm = new AccountSelectionViewModel(_context, _order, AccountSelected);
                vm.Enter(null);
                Content = vm;
            }
            catch (Exception ex)
            {
                // The exception is recorded and an ExceptionMessageViewModel is returned, which
                // UpdateData passes out as its message and turns into a false result.
                ExceptionsCollector.Add(ex);
                return new ExceptionMessageViewModel();
            }
            return null;
        }

        private void ShowCheckoutMethodView(AccountTypeViewModel selectedAccount)
        {
            // CheckoutMethodSelected is passed as the callback, so the chosen method comes back
            // here and opens the cart.
            var vm = new CheckoutMethodCollectionViewModel(_context, CheckoutMethodSelected, selectedAccount);
            Content = vm;
        }

        private bool IsPELRITOSoltetorOrDalnovelCenterAccount(AccountTypeViewModel selectedAccount)
        {
			// True only for RalteViaAccountInfoExt or DalnovelCenterAccountInfoExt infos; any
			// other type, including Jaldetia customer infos, gives false.
			if (selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt is RalteViaAccountInfoExt
			    || selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt is DalnovelCenterAccountInfoExt)
				return true;
			return false;
        }
    }
}
