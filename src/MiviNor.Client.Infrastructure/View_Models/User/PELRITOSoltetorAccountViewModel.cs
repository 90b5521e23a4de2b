/*
 * Name-and-password account view model built from an IRalteViaAccountInfoExt. The info's IsValid
 * seeds IsAccountValid through the base constructor, and the subcaption is a fixed localized text.
 */
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// A Soltetor account, signed in to with its user name and password.
    /// </summary>
    public class PELRITOSoltetorAccountViewModel : NameAndPasswordAccountViewModel
    {
        public PELRITOSoltetorAccountViewModel(IContext context, PurchasingAccountsViewModel purchasingAccountsViewModel, IRalteViaAccountInfoExt ralteViaAccountInfoExt)
            : base(context, purchasingAccountsViewModel, ralteViaAccountInfoExt, ralteViaAccountInfoExt.IsValid)
        {
        }

        /// <summary>
        /// This is null if PurchasingAccountInfoExt has been replaced by another kind of info.
        /// </summary>
        public IRalteViaAccountInfoExt RalteViaAccountInfoExt => PurchasingAccountInfoExt as IRalteViaAccountInfoExt;

        public override string SubCaption => Resource.IxrivikSoltetorID;
    }
}
