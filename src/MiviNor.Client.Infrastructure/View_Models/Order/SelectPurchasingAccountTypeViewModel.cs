/*
 * Backs a dialog where the user picks one of their purchasing accounts, or types a guest account
 * name, and signs in with it. Construction calls Enter, which loads the current user's accounts in
 * the background, filters them, wraps each in a view model and preselects the order's account or
 * the default one. Choosing a non-guest account may start a background validation, and the login
 * command signs in in the background. After a successful sign-in it may link the account to the
 * order, then closes the dialog and, for orders, opens the shopping cart. All three background
 * runs share _cancellationTokenSource, and each run replaces it with a new source.
 */
namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Windows.Input;

    using Commands;
    using Common.ClientLocalizableResources;
    using Common.Core;
    using Common.Core.ThreadSafeCollections;
    using DataContractsInterface.eCommerce;
    using Controllers;
    using Interface;
    using Interface.eCommerce;
    using Interface.PurchasingAccount;
    using Managers;
    using Services;
    using Activities;
    using Enumerations;
    using Enumerations.Enum;
    using Enumerations.Shop;
    using View_Models.User;
    using ViewModels;
    using global::MiviNor.Data.eCommerce;
    using global::MiviNor.Data.PurchasingAccount;
    using global::MiviNor.DataContractsInterface.PurchasingAccount;
    using Interface.Provider;

    /// <summary>
    /// Through IViewEnterOrLeave, Enter reloads the account list and Leave does nothing.
    /// </summary>
    public class SelectPurchasingAccountTypeViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        #region Fields

        private string _comboBoxTextValue;
        private IContext _context;
        private IActivity _activity;
        /// <summary>
        /// Loading, validation and login each create a fresh source here, replacing the previous
        /// one. Only the loading continuation checks its token.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ObservableCollection<PurchasingAccountBaseViewModel> _purchasingAccounts;
        private PurchasingAccountBaseViewModel _selectedPurchasingAccount;
        private ICommand _onLoginCommand;
        private ICommand _addNewPurchasingAccountCommand;
        /// <summary>
        /// When set, the list keeps only certain account types, and a successful login closes the
        /// dialog without touching the order.
        /// </summary>
        private readonly bool _isForCustomTool;
        private readonly Brand _brand;
        /// <summary>
        /// Set only by ShowPasswordInput and never cleared in this class; while true the password
        /// stays visible whatever account type is selected.
        /// </summary>
        private bool _isShowPassword;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameter less constructor for design time data
        /// </summary>
        public SelectPurchasingAccountTypeViewModel()
        {
        }

        public string ComboBoxTextValue
        {
            get { return _comboBoxTextValue; }
            set
            {
                // Assigning the same text again does not re-run ComboBoxTextChanged, so a repeated
                // write from the binding does not create another guest account.
                if (_comboBoxTextValue == value)
                {
                    return;
                }

                _comboBoxTextValue = value;

                ComboBoxTextChanged();
            }
        }

        /// <summary>
        /// Non-blank text with no selection or a non-guest selection shows the password field and
        /// replaces the selection with a new guest account named by the text. If a guest is already
        /// selected, the text only renames it. For example, typing "a" then "b" creates one guest,
        /// then renames it to "ab". Blank text with a non-guest selection does nothing.
        /// </summary>
        private void ComboBoxTextChanged()
        {
            if (this.ComboBoxTextValue.IsNotNullOrWhiteSpace() && (this.SelectedPurchasingAccount == null || !(this.SelectedPurchasingAccount is GuestPurchasingAccountViewModel)))
            {
                ShowPasswordInput();

                this.SetGuestPurchasingAccount(ComboBoxTextValue);
            }
            else if (this.SelectedPurchasingAccount is GuestPurchasingAccountViewModel guestPurchasingAccountViewModel)
            {
                guestPurchasingAccountViewModel.AccountName = ComboBoxTextValue;
            }
        }

        /// <summary>
        /// Only the Ixrivik brand uses the Soltetor wording; every other brand uses the Dalnovel
        /// Center wording.
        /// </summary>
        public string UserNameCaption => this._brand != Brand.Ixrivik
            ? string.Format(Resource.SelectPurchasingAccount, Resource.DalnovelCenterUserName)
            : string.Format(Resource.SelectPurchasingAccount, Resource.SoltetorUserName);

        /// <summary>
        /// Uses the same brand split as UserNameCaption: the Soltetor caption for Ixrivik, the
        /// Dalnovel Center caption otherwise.
        /// </summary>
        public string CustomerAccountSelectCaption => this._brand != Brand.Ixrivik
            ? Resource.SelectAssociatedDalnovelCenterID
            : Resource.SelectAssociatedSoltetorID;

        public ObservableCollection<PurchasingAccountBaseViewModel> PurchasingAccounts
        {
            get => _purchasingAccounts;
            set
            {
                SetProperty(ref _purchasingAccounts, value, () => PurchasingAccounts);
                // The derived flag depends on the collection instance, so it is raised after every
                // assignment.
                RaisePropertyChanged(() => NoPurchasingAccountAvailableForSelection);
            }
        }

        /// <summary>
        /// False while the list is null, as it is during loading, and true only once an empty list
        /// has been assigned.
        /// </summary>
        public bool NoPurchasingAccountAvailableForSelection => PurchasingAccounts != null && PurchasingAccounts.Count == 0;

        public bool IsUpdatePurchasingAccountVisible
        {
            get
            {
                // True only when an account is selected and its info is incomplete. The setter
                // re-raises this flag only for non-guest selections.
                if ((SelectedPurchasingAccount != null) && (!SelectedPurchasingAccount.IsAccountInfoComplete()))
                {
                    return true;
                }

                return false;
            }
        }

        public PurchasingAccountBaseViewModel SelectedPurchasingAccount
        {
            get => _selectedPurchasingAccount;
            set
            {
                // SetProperty reports true only on a real change, so selecting the same account
                // again raises nothing and does not revalidate.
                if (SetProperty(ref _selectedPurchasingAccount, value, () => SelectedPurchasingAccount))
                {
                    this.RaisePropertyChanged(() => IsPELRITOCustomerAccount);

                    // Null and guest selections raise only IsPELRITOCustomerAccount; the other
                    // flags and validation are skipped, and ValidatePurchasingAccount would
                    // dereference the selection.
                    if (value == null || value is GuestPurchasingAccountViewModel)
                    {
                        return;
                    }

                    this.RaisePropertyChanged(() => IsPELRITOSoltetorAccount);
                    this.RaisePropertyChanged(() => IsDalnovelCenterAccount);
                    this.RaisePropertyChanged(() => IsPasswordVisible);
                    this.RaisePropertyChanged(() => IsUpdatePurchasingAccountVisible);

                    ValidatePurchasingAccount();
                }
            }
        }

        /// <summary>
        /// Visible once ShowPasswordInput has run, or whenever a Soltetor or Dalnovel Center
        /// account is selected.
        /// </summary>
        public bool IsPasswordVisible => _isShowPassword || IsPELRITOSoltetorAccount || IsDalnovelCenterAccount;

        public IOrder Order { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public ICommand OnLoginCommand => _onLoginCommand ?? (_onLoginCommand = new SimpleCommand(OnLogin));

        public bool IsPELRITOCustomerAccount => SelectedPurchasingAccount is PELRITOCustomerAccountViewModel;
        public bool IsPELRITOSoltetorAccount => SelectedPurchasingAccount is PELRITOSoltetorAccountViewModel;

        public bool IsLoginSuccess { get; set; }

        public bool IsDalnovelCenterAccount => SelectedPurchasingAccount is DalnovelCenterAccountViewModel;

        public ICommand AddNewPurchasingAccountCommand => _addNewPurchasingAccountCommand ?? (_addNewPurchasingAccountCommand = new SimpleCommand(OnAddNewPurchasingAccount));
        #endregion

        /// <summary>
        /// Initializes a new instance of the SelectPurchasingAccountTypeViewModel class.
        /// </summary>
        public SelectPurchasingAccountTypeViewModel(IContext context, IActivity activity, Brand brand, IOrder order, bool isForCustomTool = false)
        {
            // Fields are stored before Enter runs because the loading lambda reads _context,
            // _brand and _isForCustomTool.
            _context = context;
            _activity = activity;
            this.Order = order;
            _isForCustomTool = isForCustomTool;
            _brand = brand;

            Enter(null);
        }

        public void ShowPasswordInput()
        {
            _isShowPassword = true;
            this.RaisePropertyChanged(() => IsPasswordVisible);
        }

        #region Private Methods

        /// <summary>
        /// Opens the purchasing-accounts pane of user management, passing this view model, then
        /// closes this dialog.
        /// </summary>
        private void OnAddNewPurchasingAccount(object obj)
        {
            _activity.UserManagementActions.ShowUserManagement(UserManagementPane.PurchasingAccounts, this);

            CloseWindow();
        }

        private void LoadPurchasingAccountsAsync(string waitMessage)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Clearing the list first keeps NoPurchasingAccountAvailableForSelection false until
            // the new result arrives.
            PurchasingAccounts = null;

            ExecuteAsync(_cancellationTokenSource.Token, () =>
                {
                    IUser user = _context.GetUser();

                    // Keeps accounts with a non-blank name and complete user input whose brand
                    // restriction is absent or contains the dialog's brand. For example, an
                    // account restricted to another brand only is dropped.
                    IList<IPurchasingAccountInfoExt> purchasingAccounts = user.PurchasingAccounts
                        .Where(x => !string.IsNullOrWhiteSpace(x.Name) && x.IsUserInputComplete
                                    && (x.RestrictedToBrands == null || x.RestrictedToBrands.Contains(_brand))).ToList();

                    // The distributor-model check reads the globally selected client brand, not
                    // the brand passed to this view model.
                    if (_isForCustomTool)
                    {
                        // Custom tools accept only Soltetor and Dalnovel Center accounts, plus
                        // customer accounts when the selected brand supports the distributor
                        // model.
                        purchasingAccounts = ClientBranding.Instance.SelectedBrand.CanConfigureCustomToolUsingDistributorModel ?
                            purchasingAccounts.Where(x => x is RalteViaAccountInfoExt || x is DalnovelCenterAccountInfoExt || x is IJaldetiaCustomerAccountInfoExt).ToList()
                            : purchasingAccounts.Where(x => x is RalteViaAccountInfoExt || x is DalnovelCenterAccountInfoExt).ToList();
                    }

                    return purchasingAccounts;

                }, (tok, result) => PopulatePurchasingAccountsList(tok, result), waitMessage, null);
        }

        /// <summary>
        /// A cancelled token discards the result, and a null result yields an empty list.
        /// </summary>
        private void PopulatePurchasingAccountsList(CancellationToken cancellationToken, IList<IPurchasingAccountInfoExt> result)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (result != null)
            {
                try
                {
                    GetPurchasingAccountsViewModel(result);
                }
                catch (Exception)
                {
                    // The busy state is cleared before rethrowing so the wait indicator does not
                    // stay up after a failure.
                    IsBusy = false;

                    throw;
                }

            }
            else
            {
                PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>();
            }
        }

        /// <summary>
        /// Wraps each account info in a view model, publishes the usable ones, then chooses the
        /// initial selection.
        /// </summary>
        private void GetPurchasingAccountsViewModel(IList<IPurchasingAccountInfoExt> list)
        {
            if (list == null)
            {
                PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>();
                return;
            }

            var tempList = new ListThreadSafe<PurchasingAccountBaseViewModel>();
            tempList.AddRange(list.Select(purchasingAccountInfoExt => PurchasingAccountBaseViewModel.GetPurchasingAccountViewModel(purchasingAccountInfoExt, _context)));

            // IsAccountValid is a nullable bool, so accounts whose validity is still unknown
            // (null) are kept. For example, accounts with true, null and false keep only the first
            // two.
            PurchasingAccounts = new ObservableCollectionThreadSafe<PurchasingAccountBaseViewModel>(tempList.Where(x => x.IsAccountValid != false));

            // If the order already has an account, selection follows it only; when no loaded
            // account matches, the selection is left unchanged and the default is not used.
            if (this.Order != null && this.Order.Info.PurchasingAccountInfoExt != null)
            {
                // A match requires both the same Id and the same account Type as the order's
                // account.
                var purchasingAccount =
                    PurchasingAccounts.FirstOrDefault(
                        x => x.AccountId == this.Order.Info.PurchasingAccountInfoExt.Id && this.Order.Info.PurchasingAccountInfoExt.Type == x.PurchasingAccountInfoExt.Type);

                if (purchasingAccount != null)
                {
                    if (this.Order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.Customer ||
                        this.Order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.RegionalCustomer)
                    {
                        // The order's Jaldetia user selections are copied onto the freshly built view
                        // model by JaldetiaUserId; users missing from the view model are ignored.
                        if (this.Order.Info.PurchasingAccountInfoExt is IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt &&
                            purchasingAccount is PELRITOCustomerAccountViewModel customerAccountViewModel)
                        {
                            foreach (ISelectableObject<IJaldetiaUserInfoExt> jaldetiaUserAccount in jaldetiaCustomerAccountInfoExt.JaldetiaUserInfos)
                            {
                                ISelectableObject<IJaldetiaUserInfoExt> selectedJaldetiaUserAccount =
                                    customerAccountViewModel.JaldetiaUserInfos.FirstOrDefault(x => x.ObjectData.JaldetiaUserId == jaldetiaUserAccount.ObjectData.JaldetiaUserId);

                                if (selectedJaldetiaUserAccount != null)
                                {
                                    selectedJaldetiaUserAccount.IsSelected = jaldetiaUserAccount.IsSelected;
                                }
                            }
                        }
                    }

                    // Assigned after the user selections are copied, so the setter and any
                    // validation it starts see a view model that already carries them.
                    SelectedPurchasingAccount = purchasingAccount;
                }
            }
            else
            {
                // Used when there is no order or the order has no account; it is null if no
                // account is flagged as default.
                SelectedPurchasingAccount = PurchasingAccounts.FirstOrDefault(x => x.IsDefaultAccount);
            }
        }

        private void OnLogin(object obj)
        {
            PerformLoginAsync();
        }

        /// <summary>
        /// Gets the popup service from the context and closes the dialog shown for this view model.
        /// </summary>
        private void CloseWindow()
        {
            var popupService = _context.Get<IWindowPopupService>();
            popupService.CloseDialog(this);
        }

        private void PerformLoginAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Runs with the sign-in wait message and no completion callback. With no selection the
            // work returns null and does nothing.
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                if (SelectedPurchasingAccount != null)
                {
                    // Cleared before each attempt so a failed attempt leaves it false.
                    IsLoginSuccess = false;

                    var dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

                    // The custom-tool flag is copied onto the account info before login so the
                    // login call sees it.
                    SelectedPurchasingAccount.PurchasingAccountInfoExt.IsForCustomTool = this._isForCustomTool;
                    // Login is limited to a one-element list holding the dialog's brand.
                    var result = SelectedPurchasingAccount.LoginToPurchasingAccount(_activity, new List<Brand> { this._brand });

                    if (result.Success)
                    {
                        IsLoginSuccess = true;
                        if (!this._isForCustomTool && this.Order != null)
                        {
                            // The previous order account is kept so it can be compared with the
                            // new one.
                            var purchasingAccountInfo = this.Order.Info.PurchasingAccountInfoExt;
                            this.Order.Info.PurchasingAccountInfoExt = SelectedPurchasingAccount.PurchasingAccountInfoExt;
                            ISecuredCredentialsBase orderLoginCredentials = this._activity.UserAccountActions.GetEcommerceLoginCredentials(this.Order.Info.Brands, this.Order.Info.PurchasingAccountInfoExt);

                            // Links when the order had no account, or when the new account is a
                            // customer or regional customer type, even if it is unchanged. Any
                            // other type is linked only when its Id or Type differs. For example,
                            // a non-customer account with the same Id and Type as before is not
                            // linked again.
                            if (purchasingAccountInfo == null
                                || this.Order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.Customer
                                || this.Order.Info.PurchasingAccountInfoExt.Type == PurchasingAccountType.RegionalCustomer)
                            {
                                this._context.GetProvider<IECommerceDataProvider>(Brand.None).LinkPurchasingAccountToOrder(this.Order.Info.OrderId, orderLoginCredentials, SelectedPurchasingAccount.PurchasingAccountInfoExt);
                            }
                            else if (purchasingAccountInfo.Id != SelectedPurchasingAccount.PurchasingAccountInfoExt.Id
                                     || purchasingAccountInfo.Type != SelectedPurchasingAccount.PurchasingAccountInfoExt.Type)
                            {
                                this._context.GetProvider<IECommerceDataProvider>(Brand.None).LinkPurchasingAccountToOrder(this.Order.Info.OrderId, orderLoginCredentials, SelectedPurchasingAccount.PurchasingAccountInfoExt);
                            }

                            // UI work is marshalled to the dispatcher. The cart opened is the
                            // session's current order, read from the session, not this.Order.
                            dispatcherContext.Invoke(false, () =>
                            {
                                IsBusy = false;
                                CloseWindow();
                                var session = ApplicationObjectsProvider.Instance.Get<ISession>();
                                this._activity.OrderActions.ShowShoppingCart(session.Info.User.UserECommerce.CurrentOrder);
                            });
                        }
                        else
                        {
                            dispatcherContext.Invoke(() =>
                            {
                                IsBusy = false;
                                CloseWindow();
                            });
                        }
                    }
                    else
                    {
                        // On a failed login only the busy state is cleared, and the dialog stays
                        // open.
                        IsBusy = false;
                    }

                    return result;

                }
                return null;
            }, null, Resource.SignIn, null);
        }

        /// <summary>
        /// Only complete accounts with unknown validity are validated in the background. Every
        /// other case, including incomplete accounts, just re-raises CanLogin.
        /// </summary>
        private void ValidatePurchasingAccount()
        {

            if (this.SelectedPurchasingAccount.IsAccountInfoComplete())
            {
                if (!this.SelectedPurchasingAccount.IsAccountValid.HasValue)
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    ExecuteAsync(_cancellationTokenSource.Token, () =>
                        {
                            // Both lambdas read SelectedPurchasingAccount when they run, not when
                            // validation was started.
                            return SelectedPurchasingAccount.ValidatePurchasingAccount();

                        }, (tok, result) =>
                        {
                            if (result != null)
                            {
                                // The result is wrapped in a temporary view model only to derive
                                // validity and, for customer types, the Jaldetia user list.
                                var purchasingAccountViewModel = PurchasingAccountBaseViewModel.GetPurchasingAccountViewModel(result);
                                SelectedPurchasingAccount.IsAccountValid = purchasingAccountViewModel.IsAccountValid;

                                // A false validity shows the not-verified tooltip; true or null
                                // clears the message.
                                SelectedPurchasingAccount.ErrorMessage = this.SelectedPurchasingAccount.IsAccountValid == false ?
                                    Resource.NotVarifiedAccountToolTipDalnovel : string.Empty;
                                SelectedPurchasingAccount.PurchasingAccountInfoExt = result;

                                // The casts require customer and regional customer accounts to be
                                // PELRITOCustomerAccountViewModel instances.
                                if (SelectedPurchasingAccount.PurchasingAccountInfoExt.Type == PurchasingAccountType.Customer ||
                                    SelectedPurchasingAccount.PurchasingAccountInfoExt.Type == PurchasingAccountType.RegionalCustomer)
                                {
                                    ((PELRITOCustomerAccountViewModel)SelectedPurchasingAccount).JaldetiaUserInfos = ((PELRITOCustomerAccountViewModel)purchasingAccountViewModel).JaldetiaUserInfos;
                                }

                                this.RaisePropertyChanged(() => SelectedPurchasingAccount.CanLogin);
                            }
                        }, Resource.ValidatingPurchasingAccount, null);

                    // Returning here skips the immediate CanLogin raise; the completion callback
                    // raises it once the result is applied.
                    return;
                }
            }

            this.RaisePropertyChanged(() => SelectedPurchasingAccount.CanLogin);
        }

        #endregion

        #region Implementation of IViewEnterOrLeave

        public void Enter(object obj)
        {
            // Called from the constructor, so each call rebuilds the list and resets the selection
            // logic.
            LoadPurchasingAccountsAsync(Resource.LoadingPurchasingAccounts);
        }

        public void Leave()
        {
        }

        #endregion

        /// <summary>
        /// Each call creates a new guest view model, and the setter skips validation for it.
        /// </summary>
        public void SetGuestPurchasingAccount(string accountName)
        {
            this.SelectedPurchasingAccount = new GuestPurchasingAccountViewModel(this._context, this._brand) { AccountName = accountName };
        }
    }
}
