/*
 * Shows a Dalnovel Center purchasing account through the name-and-password account base, passing
 * the account info and its own IsValid to the base constructor.
 */
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A Dalnovel Center account, signed in to with its user name and password.
    /// </summary>
    public class DalnovelCenterAccountViewModel : NameAndPasswordAccountViewModel
    {
        public DalnovelCenterAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IDalnovelCenterAccountInfoExt dalnovelCenterAccountInfoExt)
            : base(context, purchasingAccountsViewModel, dalnovelCenterAccountInfoExt, dalnovelCenterAccountInfoExt.IsValid)
        {
        }

        /// <summary>
        /// The base's account info cast back to this kind; null if it is of another kind.
        /// </summary>
        public IDalnovelCenterAccountInfoExt DalnovelCenterAccountInfoExt => PurchasingAccountInfoExt as IDalnovelCenterAccountInfoExt;

        /// <summary>
        /// SubCaption is the localized Dalnovel Center ID text.
        /// </summary>
        public override string SubCaption => Resource.DALNOVELCenterID;
    }
}
