using System;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.UI;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.Services
{
  [Flags]
  public enum OrderConfirmationOptions
  {
    None = 0x0,
    OrderEmail = 0x1,
    OrderFax = 0x2,
    PrintPreview = 0x4,
    /// <summary>
    /// The value is 0x3, so it covers email and fax only; PrintPreview is not part of All.
    /// </summary>
    All = OrderEmail + OrderFax,
  };

  public interface IECommerceDialogService
  {
    /// <summary>
    /// Display the modal RequestQuoteEmail dialog box. When the user presses 
    /// Enter the current value in the Email property is returned. If the user
    /// presses Escape the function returns null
    /// </summary>
    /// <returns>
    /// If the user presses enter, a string containing a valid email address.
    /// Else, null
    /// </returns>
    string RequestQuoteEmail(string defaultEmailAddress);

    /// <summary>
    /// Display the modal SelectCustomer dialog box.
    /// </summary>
    IRecipientInfo SelectCustomer(IContext context, Brand brand, IPurchasingAccountInfoExt purchasingAccountInfo);

    /// <summary>
    /// The shown implementation returns an empty string when the dialog is cancelled.
    /// </summary>
    string GetMaterialNumber();

    /// <summary>
    /// The shown implementation ignores every argument and returns null.
    /// </summary>
    IPriceQuoteRequestInformation GetQuoteRequestInformation(
      DataContractsInterface.User.IUserInfo      userInfo,
      IDistributorService                        distributorService,
      string distributorWebsiteUrl,
      IDistributorAccountInfoExt distributorAccountInfoExt);
  }
}
