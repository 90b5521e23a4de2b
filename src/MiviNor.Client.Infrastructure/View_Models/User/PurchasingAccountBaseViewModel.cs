using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A purchasing account being entered or shown, with the login to it.
    /// </summary>
    public abstract class PurchasingAccountBaseViewModel : NotifyObject
    {
        private string _errorMessage;
        private bool? _isAccountValid;
        private bool _isDefaultAccount;

        protected PurchasingAccountBaseViewModel(IContext context)
        {
            Context = context;
        }

        protected PurchasingAccountBaseViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel)
            : this(context)
        {
            PurchasingAccountsViewModel = purchasingAccountsViewModel;
        }

        protected PurchasingAccountBaseViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IPurchasingAccountInfoExt purchasingAccountInfoExt)
            : this(context, purchasingAccountsViewModel)
        {
            PurchasingAccountInfoExt = purchasingAccountInfoExt;
            _isDefaultAccount = purchasingAccountInfoExt?.IsDefault ?? false;
            if (_isDefaultAccount)
                purchasingAccountsViewModel?.SetDefaultAccount(this);
        }

        /// <summary>
        /// Builds the view model that fits the info's kind; null for any other kind. The context may
        /// be left out when only the account's state is read.
        /// </summary>
        public static PurchasingAccountBaseViewModel GetPurchasingAccountViewModel(IPurchasingAccountInfoExt purchasingAccountInfoExt, IContext context = null)
        {
            switch (purchasingAccountInfoExt)
            {
                case IJaldetiaCustomerAccountInfoExt customerAccountInfoExt:
                    return new PELRITOCustomerAccountViewModel(context, null, customerAccountInfoExt);
                case IRalteViaAccountInfoExt ralteViaAccountInfoExt:
                    return new PELRITOSoltetorAccountViewModel(context, null, ralteViaAccountInfoExt);
                case IDalnovelCenterAccountInfoExt dalnovelCenterAccountInfoExt:
                    return new DalnovelCenterAccountViewModel(context, null, dalnovelCenterAccountInfoExt);
                default:
                    return null;
            }
        }

        protected IContext Context { get; }

        /// <summary>The list that holds this account; null when entered on its own.</summary>
        public PurchasingAccountsViewModel PurchasingAccountsViewModel { get; }

        public IPurchasingAccountInfoExt PurchasingAccountInfoExt { get; set; }

        /// <summary>0 until the account has been stored on the server.</summary>
        public int AccountId => PurchasingAccountInfoExt?.Id ?? 0;

        public bool IsEditable => PurchasingAccountInfoExt.IsEditable;

        /// <summary>Null while the server has not validated the account.</summary>
        public bool? IsAccountValid
        {
            get { return _isAccountValid; }
            set { SetProperty(ref _isAccountValid, value, nameof(IsAccountValid)); }
        }

        /// <summary>
        /// Making an account the default clears the flag of the list's previous default.
        /// </summary>
        public bool IsDefaultAccount
        {
            get { return _isDefaultAccount; }
            set
            {
                if (!SetProperty(ref _isDefaultAccount, value, nameof(IsDefaultAccount)))
                    return;
                PurchasingAccountInfoExt.IsDefault = value;
                OnAccountChanged();
                if (value)
                    PurchasingAccountsViewModel?.SetDefaultAccount(this);
            }
        }

        /// <summary>True while the stored values are being shown; edits then count as changes.</summary>
        public bool IsFirstLoad { get; set; } = true;

        /// <summary>Set by an edit made after the first load; cleared when the account is saved.</summary>
        public bool IsModified { get; protected set; }

        public Action<PurchasingAccountBaseViewModel> DeleteAction { get; set; }

        public Action<PurchasingAccountBaseViewModel> ValidateAction { get; set; }

        private ICommand _validateCommand;
        /// <summary>The row's Validate button: runs ValidateAction on this account.</summary>
        public ICommand ValidateCommand => _validateCommand ?? (_validateCommand = new SimpleCommand(o => ValidateAction.Invoke(this)));

        public virtual string MainCaption => AccountName;

        public virtual string SubCaption => null;

        /// <summary>The account's list entry is headed by its main caption.</summary>
        public string HeaderText => MainCaption;

        /// <summary>Logo of the first brand the account is restricted to; an account for every brand shows the selected one's.</summary>
        public ImageSource Logo => (ClientBranding.Instance.Brands.FirstOrDefault(b => PurchasingAccountInfoExt?.RestrictedToBrands?.Contains(b.Brand) == true)
            ?? ClientBranding.Instance.SelectedBrand)?.Image;

        public abstract string AccountName { get; set; }

        public abstract bool CanLogin { get; set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, nameof(ErrorMessage)); }
        }

        public abstract ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity, List<Brand> brands);

        /// <summary>Every account needs a name; the kinds add what their login needs.</summary>
        public virtual bool IsAccountInfoComplete()
        {
            return PurchasingAccountInfoExt != null && PurchasingAccountInfoExt.IsUserInputComplete;
        }

        /// <summary>Only Soltetor and Dalnovel Center accounts can be internal.</summary>
        public bool IsAccountInternal()
        {
            return (PurchasingAccountInfoExt as IRalteViaAccountInfoExt)?.IsInternal
                   ?? (PurchasingAccountInfoExt as IDalnovelCenterAccountInfoExt)?.IsInternal ?? false;
        }

        public void SetInternalAccountInfo(bool isInternal)
        {
            if (PurchasingAccountInfoExt is IRalteViaAccountInfoExt ralteViaAccountInfoExt)
                ralteViaAccountInfoExt.IsInternal = isInternal;
            else if (PurchasingAccountInfoExt is IDalnovelCenterAccountInfoExt dalnovelCenterAccountInfoExt)
                dalnovelCenterAccountInfoExt.IsInternal = isInternal;
        }

        /// <summary>Asks the server whether the account is valid; the account itself is not changed.</summary>
        public IPurchasingAccountInfoExt ValidatePurchasingAccount()
        {
            return Context.GetProvider<IECommerceDataProvider>().ValidatePurchasingAccount(PurchasingAccountInfoExt);
        }

        /// <summary>
        /// Stores the account and takes over the server's answer, including its validity.
        /// </summary>
        public IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount()
        {
            var result = Context.GetProvider<IECommerceDataProvider>().SaveAndValidatePurchasingAccount(PurchasingAccountInfoExt);
            if (result != null)
            {
                PurchasingAccountInfoExt = result;
                IsAccountValid = GetPurchasingAccountViewModel(result)?.IsAccountValid;
                IsModified = false;
            }

            return result;
        }

        protected void OnAccountChanged()
        {
            if (!IsFirstLoad)
                IsModified = true;
        }
    }
}
