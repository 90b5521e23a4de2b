/*
 * Account view model that logs in with a user name and a password. CanLogin is computed from both
 * values, and each setter re-announces CanLogin so a bound login button follows the input.
 * LoginToPurchasingAccount hands both values to UserAccountActions and keeps the reply's message
 * in ErrorMessage.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// An account signed in to with its user name and password (Soltetor and Dalnovel Center accounts).
    /// </summary>
    public abstract class NameAndPasswordAccountViewModel : PurchasingAccountBaseViewModel
    {
        /// <summary>
        /// Only the name is written into PurchasingAccountInfoExt; the password lives only in this
        /// field.
        /// </summary>
        private string _password;

        protected NameAndPasswordAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IPurchasingAccountInfoExt purchasingAccountInfoExt, bool? isValid)
            : base(context, purchasingAccountsViewModel, purchasingAccountInfoExt)
        {
            IsAccountValid = isValid;
        }

        public string Password
        {
            get { return _password; }
            set
            {
                // CanLogin is re-announced only when SetProperty reports that the value changed.
                if (SetProperty(ref _password, value, nameof(Password)))
                    RaisePropertyChanged(nameof(CanLogin));
            }
        }

        public override string AccountName
        {
            get { return PurchasingAccountInfoExt.Name; }
            set
            {
                // There is no change check, so the notices and OnAccountChanged run even when the
                // same name is set again; after the first load that marks the account modified.
                PurchasingAccountInfoExt.Name = value;
                RaisePropertyChanged(nameof(AccountName));
                RaisePropertyChanged(nameof(CanLogin));
                OnAccountChanged();
            }
        }

        public override bool CanLogin
        {
            // Both values must hold non-whitespace text; for example, name "ab" with password "
            // " gives false.
            get { return !AccountName.IsNullOrEmptyOrWhiteSpace() && !Password.IsNullOrEmptyOrWhiteSpace(); }
            // CanLogin is derived, so any assigned value is ignored.
            set { }
        }

        public override ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity, List<Brand> brands)
        {
            var result = activity.UserAccountActions.LoginToPurchasingAccount(brands, PurchasingAccountInfoExt, Password, AccountName);
            // This is overwritten on every attempt, with whatever message the result carries.
            ErrorMessage = result.Message;
            return result;
        }
    }
}
