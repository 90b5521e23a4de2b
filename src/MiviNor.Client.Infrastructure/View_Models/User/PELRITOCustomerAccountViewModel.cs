/*
 * Account view model for a distributor customer that logs in without a password. CanLogin is
 * refused only when IsAccountValid is false, and LoginToPurchasingAccount caches the account
 * through UserAccountActions, passing null as the password. The user list is taken from the
 * customer info at construction and offered for selection; SelectedSelectableValues returns the
 * ticked entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A distributor customer account (sold-to and ship-to) with the distributor's users that may
    /// order on it. It needs no password: signing in caches the account for the session.
    /// </summary>
    public class PELRITOCustomerAccountViewModel : PurchasingAccountBaseViewModel
    {
        /// <summary>
        /// Seeded from the info's JaldetiaUserInfos; replacing it through the setter does not write
        /// back to the info.
        /// </summary>
        private BindingList<ISelectableObject<IJaldetiaUserInfoExt>> _jaldetiaUserInfos;

        public PELRITOCustomerAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IJaldetiaCustomerAccountInfoExt customerAccountInfoExt)
            : base(context, purchasingAccountsViewModel, customerAccountInfoExt)
        {
            IsAccountValid = customerAccountInfoExt.IsValid;
            _jaldetiaUserInfos = customerAccountInfoExt.JaldetiaUserInfos;
        }

        /// <summary>
        /// This is null if PurchasingAccountInfoExt has been replaced by another kind of info;
        /// SoldToName and ShipToName then throw.
        /// </summary>
        public IJaldetiaCustomerAccountInfoExt JaldetiaCustomerAccountInfoExt => PurchasingAccountInfoExt as IJaldetiaCustomerAccountInfoExt;

        public string SoldToName => JaldetiaCustomerAccountInfoExt.SoldToName;

        public string ShipToName => JaldetiaCustomerAccountInfoExt.ShipToName;

        public BindingList<ISelectableObject<IJaldetiaUserInfoExt>> JaldetiaUserInfos
        {
            get { return _jaldetiaUserInfos; }
            set { SetProperty(ref _jaldetiaUserInfos, value, nameof(JaldetiaUserInfos)); }
        }

        /// <summary>The distributor's users of the account, offered for selection.</summary>
        public PELRITOCustomerAccountViewModel JaldetiaCustomerAccountUserInfoViewModel => this;

        /// <summary>
        /// A null list yields a new empty list on each read, so items added to that list are not
        /// kept.
        /// </summary>
        public BindingList<ISelectableObject<IJaldetiaUserInfoExt>> SelectableValues => JaldetiaUserInfos ?? new BindingList<ISelectableObject<IJaldetiaUserInfoExt>>();

        /// <summary>
        /// A new list is built on every read, so it is a snapshot of the ticks at that moment.
        /// </summary>
        public List<ISelectableObject<IJaldetiaUserInfoExt>> SelectedSelectableValues => SelectableValues.Where(x => x.IsSelected).ToList();

        public override string AccountName
        {
            get { return PurchasingAccountInfoExt.Name; }
            set
            {
                // Unlike the name-and-password kind, CanLogin is not re-announced here because it
                // does not depend on the name.
                PurchasingAccountInfoExt.Name = value;
                RaisePropertyChanged(nameof(AccountName));
                OnAccountChanged();
            }
        }

        /// <summary>Only an account the server has found invalid is refused.</summary>
        public override bool CanLogin
        {
            // Both null (not yet validated) and true allow the login.
            get { return IsAccountValid != false; }
            set { }
        }

        public override string SubCaption => SoldToName;

        public override ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity, List<Brand> brands)
        {
            // The null argument takes the password's place.
            var result = activity.UserAccountActions.CachePurchasingAccount(brands, PurchasingAccountInfoExt, null, AccountName);
            ErrorMessage = result.Message;
            return result;
        }
    }
}
