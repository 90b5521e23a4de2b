/*
 * Handles sign-in to a purchasing account from a typed account name and password. Each change to
 * either property raises a change notice for CanLogin, so listeners re-read whether both fields
 * hold non-whitespace text. LoginToPurchasingAccount copies the name into the brand-specific
 * account info and passes it, with the password, to the activity's user account actions. Any
 * exception is turned into a failed result with a localized message. After a successful login that
 * returns RalteVia info, its internal flag is exposed through IsInternal.
 */
namespace MiviNor.Client.Infrastructure.View_Models.User
{
    using System.Collections.Generic;

    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Common.Core;
    using MiviNor.Common.DrateDex.Exceptions;
    using MiviNor.Data;
    using MiviNor.Data.PurchasingAccount;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface;
    using MiviNor.Interface.PurchasingAccount;
    using MiviNor.Common.ClientLocalizableResources;

    public class GuestPurchasingAccountViewModel : PurchasingAccountBaseViewModel
    {
        #region Fields

        private readonly IContext _context;

        #endregion

        #region Constructor

        public GuestPurchasingAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IPurchasingAccountInfoExt purchasingAccountInfoExt)
            : base(context, purchasingAccountsViewModel, purchasingAccountInfoExt)
        {
        }

        public GuestPurchasingAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel)
            : base(context, purchasingAccountsViewModel)
        {
        }

        /// <summary>
        /// For a brand other than the two handled, the switch assigns nothing, so
        /// PurchasingAccountInfoExt stays as the base constructor left it. Only this constructor
        /// sets _context.
        /// </summary>
        public GuestPurchasingAccountViewModel(IContext context, Brand brand)
            : base(context)
        {
            _context = context;
            switch (brand)
            {
                case Brand.RalteVia:
                    PurchasingAccountInfoExt = new RalteViaAccountInfoExt();
                    break;
                case Brand.DalnovelCenter:
                    PurchasingAccountInfoExt = new DalnovelCenterAccountInfoExt();
                    break;
                
            }
        }
        #endregion

        #region Override Methods

        private string _password;
        private string _accountName;

        public override string AccountName
        {
            get
            {
                return _accountName;
            }
            set
            {
                if (SetProperty(ref _accountName, value, () => AccountName))
                {
                    RaisePropertyChanged(() => CanLogin);
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (SetProperty(ref _password, value, () => Password))
                {
                    RaisePropertyChanged(() => CanLogin);
                }
            }
        }

        public override bool CanLogin
        {
            get
            {
                // Reading CanLogin clears any earlier error, so each re-read after a name or
                // password change wipes the message from the last failed login.
                ErrorMessage = string.Empty;
                // For example, AccountName "abc" with Password "   " gives false, because
                // whitespace-only text counts as empty.
                return !AccountName.IsNullOrEmptyOrWhiteSpace() && !Password.IsNullOrEmptyOrWhiteSpace();
            }
            // Assignments are ignored; the value is always computed from the two fields.
            set
            {
            }
        }

        #endregion

        #region Public Properties

        public bool IsInternal { get; private set; }

        #endregion

        #region Public Methods

        public override ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity,
            List<Brand> brands)
        {
            try
            {
                // The typed name is copied into the account info before the call, so the request
                // carries the current name rather than an earlier one.
                PurchasingAccountInfoExt.Name = AccountName;
                var result = activity.UserAccountActions.LoginToPurchasingAccount(brands,
                    PurchasingAccountInfoExt,
                    Password, AccountName);
                // The service message is kept for failures and successes alike.
                ErrorMessage = result.Message;
                if (result.Success)
                {
                    // Only RalteVia login info carries an internal flag; for other results
                    // IsInternal keeps its previous value.
                    var ralteViaAccountInfoExt = result.LoginInfo as IRalteViaAccountInfoExt;
                    if (ralteViaAccountInfoExt != null)
                    {
                        IsInternal = ralteViaAccountInfoExt.IsInternal;
                    }

                }
                return result;
            }
            catch (ClientWebServiceException ex)
            {
                // The default failure message is invalid login information. It becomes
                // cannot-connect only when the first server fault reason is not InvalidUser and a
                // web exception is present. For example, an InvalidUser fault keeps the
                // invalid-login message.
                ILoginResultInfo<IPurchasingAccountInfoExt> loginResultInfo =
                    new LoginResultInfo<IPurchasingAccountInfoExt>(false,
                        Resource.InvalidLoginInformation, null);
                ClientWebServiceExceptionParser eParser = new ClientWebServiceExceptionParser(ex);
                if (string.Compare(eParser.FirstServerFaultReason,
                    MiviNor.Common.Core.Exceptions.MiviNorECommerceException.Reason.InvalidUser.ToString(),
                    System.StringComparison.Ordinal) != 0 &&
                    eParser.FirstWebException != null)
                {
                    loginResultInfo.Message = Resource.CannotConnectToServer;
                }

                ErrorMessage = loginResultInfo.Message;
                return loginResultInfo;
            }
            catch
            {
                // Unlike the web service branch, this path returns UnknownError without updating
                // ErrorMessage.
                return new LoginResultInfo<IPurchasingAccountInfoExt>(false,
                    Resource.UnknownError, null);
            }
        }
        #endregion
    }
}
