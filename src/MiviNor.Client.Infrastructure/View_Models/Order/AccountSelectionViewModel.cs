/*
 * Builds the list of options a user can pick to attach a purchasing account to an order, and links
 * the order to the account the user logs into. Enter keeps only the user's accounts that are
 * named, complete and either unrestricted or restricted to exactly the order's brand set. It turns
 * them into AccountTypeViewModel entries when the order has one brand, then always appends a
 * request-quote option. Each entry calls back into OnLogin. A successful login there updates the
 * order, informs the e-commerce provider when the account changed, and then invokes the caller's
 * callback on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces.Order;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class AccountSelectionViewModel : ViewModelBase
    {
        private ObservableCollection<IAccountTypeViewModel> _accountTypes;
        /// <summary>
        /// Invoked on the dispatcher after a successful login in OnLogin; its return value is
        /// ignored.
        /// </summary>
        private readonly Func<AccountTypeViewModel, bool> _accountSelectedFunc;
        private readonly IContext _context;
        private readonly IActivity _activity;
        /// <summary>
        /// Token source of the latest GetPurchasingAccounts call; Leave cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private readonly List<Brand> _brands;
        private readonly IOrder _order;

        private System.Windows.Input.ICommand _returnToShoppingCartCommand;
        public System.Windows.Input.ICommand ReturnToShoppingCartCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _returnToShoppingCartCommand ?? (_returnToShoppingCartCommand = new SimpleCommand(OnReturnToShoppingCart));
            }
        }

        public ObservableCollection<IAccountTypeViewModel> AccountTypes
        {
            get { return _accountTypes; }
            set { SetProperty(ref _accountTypes, value, () => AccountTypes); }
        }

        public AccountSelectionViewModel(IContext context, IOrder order,
            Func<AccountTypeViewModel, bool> accountSelectedFunc)
        {
            _context = context;
            _activity = context.Get<IActivity>();
            // The order must not be null here, since its Info.Brands is read; the list is kept for
            // filtering, entry creation and login.
            _brands = order.Info.Brands;
            _order = order;
            _accountSelectedFunc = accountSelectedFunc;

        }

        /// <summary>
        /// The argument is ignored; each call rebuilds AccountTypes from the user's current
        /// accounts.
        /// </summary>
        public void Enter(object obj)
        {
            GetPurchasingAccounts();
        }
        public void Leave()
        {
            // Cancel is skipped when no load has started yet or the token is already cancelled.
            if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
            }
        }

        private void OnReturnToShoppingCart(object obj)
        {
            _activity.OrderActions.ShowShoppingCartInInitStatus(_context.GetCurrentOrder());
        }

        private void GetPurchasingAccounts()
        {
            // Each call creates a fresh source and replaces the previous one without cancelling
            // it.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource = cancellationTokenSource;
            var user = _context.GetUser();
            // Brand sets are compared after sorting, so order does not matter but duplicates do:
            // with order brands [Gardabex, CYTETO], an account restricted to [CYTETO, Gardabex] is
            // kept, while [CYTETO] or [CYTETO, CYTETO] is dropped. Accounts with a blank name or
            // IsUserInputComplete equal to false are always dropped.
            var bx =
                user.PurchasingAccounts.Where(
                    x =>
                        !(String.IsNullOrWhiteSpace(x.Name) || (x.IsUserInputComplete == false)) &&
                        (x.RestrictedToBrands == null ||
                         (x.RestrictedToBrands.OrderBy(r => r).SequenceEqual(_brands.OrderBy(b => b)))))
                    .ToList();
            PopulatePurchasingAccountsList(cancellationTokenSource.Token, bx);

        }

        private void PopulatePurchasingAccountsList(CancellationToken cancellationToken,
            IList<IPurchasingAccountInfoExt> result)
        {
            // When cancelled, nothing is assigned and AccountTypes keeps its previous value.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            if (result != null)
            {
                GetPurchasingAccountsViewModel(result);
            }
            else
            {
                // A null list still yields an empty collection rather than a null one, so bindings
                // see no entries.
                AccountTypes = new ObservableCollection<IAccountTypeViewModel>();
            }
        }


        private void GetPurchasingAccountsViewModel(IList<IPurchasingAccountInfoExt> list)
        {
            if (list == null)
            {
                AccountTypes = new ObservableCollection<IAccountTypeViewModel>();
                return;
            }
            var list1 = new List<IAccountTypeViewModel>();
            // Holds every converted account, valid or not, and is reused below to find the account
            // already set on the order.
            var purchasingAccountBaseViewModels = new ListThreadSafe<PurchasingAccountBaseViewModel>();

            // we only support single brand user accounts for now, so no need to show the list
            if (_brands.Count() == 1)
            {
                // With zero or several brands this block is skipped, so the converted list stays
                // empty and only the request-quote option is shown.
                var brand = _brands.SingleOrDefault();
                // Every account info is converted through the factory, including ones that turn
                // out invalid.
                purchasingAccountBaseViewModels.AddRange(list.Select(purchasingAccountInfoExt => PurchasingAccountBaseViewModel.GetPurchasingAccountViewModel(purchasingAccountInfoExt, _context)));
                // Only accounts with IsAccountValid exactly true become entries; each gets this
                // brand, the shipping icon and OnLogin as its login callback.
                list1 = purchasingAccountBaseViewModels
                    .Where(x => x.IsAccountValid == true)
                    .Select(account =>
                        new AccountTypeViewModel(_context, brand, account, MiviNor.Client.ImageResources.StaticImageResource.ShippingAccountIcon, OnLogin)).Cast<IAccountTypeViewModel>()
                    .ToList();

                // The add-new option is offered only for these two brands.
                if (brand == Brand.CYTETO || brand == Brand.Gardabex)
                {
                    list1.Add(new AddNewPurchasingAccountViewModel(_context, Resource.AddNewPurchasingAccount, null,
                        MiviNor.Client.ImageResources.StaticImageResource.PlusIcon));
                }
            }

            // Added for any brand count and always last, so the final list holds at least this
            // entry.
            list1.Add(new RequestQuoteFromDistributorViewModel(_context, _order, Resource.RequestForQuotebyEmail, null,
                MiviNor.Client.ImageResources.StaticImageResource.PlaceQuoteIcon));

            // Assigned once through the property so a single change notification is raised.
            AccountTypes = new ObservableCollection<IAccountTypeViewModel>(list1);

            //if there is a purchasing account set to the order
            //make that option selected by default
            if (_order != null && _order.Info.PurchasingAccountInfoExt != null)
            {
                // Both Id and Type must match; with several brands the searched list is empty, so
                // nothing is found.
                var account = purchasingAccountBaseViewModels.FirstOrDefault(
                    x =>
                         x.AccountId == _order.Info.PurchasingAccountInfoExt.Id
                        && _order.Info.PurchasingAccountInfoExt.Type == x.PurchasingAccountInfoExt.Type);

                if (account != null)
                {
                    //if this is a jaldetia/cymenex user account, just populate its content
                    if (_order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.JaldetiaCustomerAccount
                        ||
                        _order.Info.PurchasingAccountInfoExt.Type ==
                        PurchasingAccountType.CymenexFallsCustomerAccount)
                    {
                        // For these two types the order's per-user selection flags are copied onto
                        // the matching entries by JaldetiaUserId; users missing on either side are
                        // left unchanged.
                        var info = _order.Info.PurchasingAccountInfoExt as IJaldetiaCustomerAccountInfoExt;
                        var vm = account as PELRITOCustomerAccountViewModel;
                        if (info != null && vm != null)
                        {
                            foreach (var jaldetiaUserAccount in info.JaldetiaUserInfos)
                            {
                                var dest =
                                    vm.JaldetiaUserInfos.FirstOrDefault(
                                        x => x.ObjectData.JaldetiaUserId == jaldetiaUserAccount.ObjectData.JaldetiaUserId);
                                if (dest != null)
                                {
                                    dest.IsSelected = jaldetiaUserAccount.IsSelected;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the login succeeds and an order is present; otherwise the order
        /// and provider are untouched and false is returned.
        /// </summary>
        private bool OnLogin(AccountTypeViewModel selectedAccount)
        {
            bool result = false;
            // Login is attempted with the order's brand list, not only the entry's own brand.
            var loginResult = selectedAccount.SourcePurchasingAccount.LoginToPurchasingAccount(_activity,_brands);

            //if login is success, assign it to order
            if (loginResult != null && loginResult.Success && _order != null)
            {
                AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                    AnalyticsActivityName.AccountSelectionCompleted, AnalyticsActivityName.AccountSelectionPage);
                //store old value
                var oldValue = _order.Info.PurchasingAccountInfoExt;
                //link order to purchasing account
                _order.Info.PurchasingAccountInfoExt = selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt;

                // Credentials are looked up for the newly assigned account; they are dereferenced
                // on the next line, so a null result would throw after the order was already
                // updated.
                var credentials = _activity.UserAccountActions.GetEcommerceLoginCredentials(
                    _order.Info.Brands, _order.Info.PurchasingAccountInfoExt);

                selectedAccount.SourcePurchasingAccount.SetInternalAccountInfo(credentials.IsInternalAccount);

                //link purchasing account to order
                //if old value was null...this is the first time the account is linked to the order
                if (oldValue == null ||
                    _order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.JaldetiaCustomerAccount ||
                    _order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.CymenexFallsCustomerAccount)
                {
                    // A first link always calls the provider, and these two account types are
                    // linked again even when the same account is reselected.
                    _context.GetProvider<IECommerceDataProvider>().LinkPurchasingAccountToOrder(_order.Info.OrderId, credentials, selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt);
                }
                else if (oldValue.Id != selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt.Id ||
                         oldValue.Type != selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt.Type)
                {
                    // For other types the provider is called only if Id or Type differs;
                    // reselecting the same account makes no call.
                    _context.GetProvider<IECommerceDataProvider>().LinkPurchasingAccountToOrder(_order.Info.OrderId, credentials, selectedAccount.SourcePurchasingAccount.PurchasingAccountInfoExt);
                }

                var dispatcher = _context.Get<IDispatcherContext>();
                // BeginInvoke only queues the callback, so OnLogin returns true before the
                // callback has run.
                dispatcher.BeginInvoke(() =>
                {
                    if (_accountSelectedFunc != null)
                    {
                        _accountSelectedFunc.Invoke(selectedAccount);
                    }
                });

                result = true;
            }
            return result;
        }
    }
}
