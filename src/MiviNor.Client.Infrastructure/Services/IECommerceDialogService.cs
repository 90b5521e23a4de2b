/*
 * Declares eCommerce dialogs for collecting a free-form tool item for a brand, asking for a quote
 * email address, and selecting a customer for a purchasing account.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IECommerceDialogService
    {
        // eCommerce dialogs
        IFreeFormToolItemInfo GetFreeFormToolItemInfo(Brand brand, bool showBrandSelection = true,
                List<Brand> excludeBrandsFromSelection = null, bool showQuantity = false);
        /// <summary>
        /// Takes a default email address and returns the chosen address as a string.
        /// </summary>
        string RequestQuoteEmail(string defaultEmailAddress);
        /// <summary>
        /// Takes an IContext, a list of brands and the purchasing account, and returns an
        /// IRecipientInfo.
        /// </summary>
        IRecipientInfo SelectCustomer(IContext context, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);
    }
}
