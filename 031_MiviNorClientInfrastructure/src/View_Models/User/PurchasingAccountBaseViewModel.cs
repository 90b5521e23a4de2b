using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A purchasing account being entered or shown, with the login to it.
    /// </summary>
    public abstract class PurchasingAccountBaseViewModel : NotifyObject
    {
        private string _errorMessage;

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
        }

        protected IContext Context { get; }

        /// <summary>The list that holds this account; null when entered on its own.</summary>
        public PurchasingAccountsViewModel PurchasingAccountsViewModel { get; }

        public IPurchasingAccountInfoExt PurchasingAccountInfoExt { get; set; }

        public abstract string AccountName { get; set; }

        public abstract bool CanLogin { get; set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value, nameof(ErrorMessage)); }
        }

        public abstract ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(IActivity activity, List<Brand> brands);
    }
}
