using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A Dalnovel Center account, signed in to with its user name and password.
    /// </summary>
    public class DalnovelCenterAccountViewModel : PurchasingAccountBaseViewModel
    {
        private string _password;

        public DalnovelCenterAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IDalnovelCenterAccountInfoExt dalnovelCenterAccountInfoExt)
            : base(context, purchasingAccountsViewModel, dalnovelCenterAccountInfoExt)
        {
            IsAccountValid = dalnovelCenterAccountInfoExt.IsValid;
        }

        public IDalnovelCenterAccountInfoExt DalnovelCenterAccountInfoExt => PurchasingAccountInfoExt as IDalnovelCenterAccountInfoExt;

        public string Password
        {
            get { return _password; }
            set
            {
                if (SetProperty(ref _password, value, nameof(Password)))
                    RaisePropertyChanged(nameof(CanLogin));
            }
        }

        public override string AccountName
        {
            get { return PurchasingAccountInfoExt.Name; }
            set
            {
                PurchasingAccountInfoExt.Name = value;
                RaisePropertyChanged(nameof(AccountName));
                RaisePropertyChanged(nameof(CanLogin));
                OnAccountChanged();
            }
        }

        public override bool CanLogin
        {
            get { return !AccountName.IsNullOrEmptyOrWhiteSpace() && !Password.IsNullOrEmptyOrWhiteSpace(); }
            set { }
        }

        public override string SubCaption => Resource.DALNOVELCenterID;

        public override ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity, List<Brand> brands)
        {
            var result = activity.UserAccountActions.LoginToPurchasingAccount(brands, PurchasingAccountInfoExt, Password, AccountName);
            ErrorMessage = result.Message;
            return result;
        }
    }
}
