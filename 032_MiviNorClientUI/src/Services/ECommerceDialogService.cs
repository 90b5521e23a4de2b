using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.UI.Views;
using MiviNor.Client.UI.Views.Order;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface.User;
using MiviNor.Client.UI.Controls;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.UI.Services
{
  [Export(typeof(IECommerceDialogService))]
  public class ECommerceDialogService : IECommerceDialogService
  {
    public string RequestQuoteEmail(string defaultEmailAddress) 
    {
      QuoteEmailViewModel dlgVM = new QuoteEmailViewModel(defaultEmailAddress);
      QuoteEmailView dlg = new QuoteEmailView(dlgVM);

      // ShowDialog blocks until the dialog closes. A null or false result both count as cancelled.
      bool? showDlg = dlg.ShowDialog();

      if (showDlg.HasValue && showDlg.Value)
        return dlgVM.Email;

      return null;
    }

    public IRecipientInfo SelectCustomer(IContext context, Brand brand, IPurchasingAccountInfoExt purchasingAccountInfo)
    {
      SoltetorSearchViewModel dlgVM = new SoltetorSearchViewModel(context, brand, purchasingAccountInfo);
      SearchCustomers dlg = new SearchCustomers(dlgVM);

      bool? showDlg = dlg.ShowDialog();

      if (showDlg.HasValue && showDlg.Value)
      {
        // Confirming without a selected customer gives null, the same as cancelling.
        if (dlgVM.SelectedCustomerInfo == null)
          return null;

        return dlgVM.SelectedCustomerInfo.CustomerInfo;
      }

      return null;
    }

    public string GetMaterialNumber()
    {
      AddOrderItemFreeformViewModel dlgVM = new AddOrderItemFreeformViewModel();
      AddFreeformItemView dlg = new AddFreeformItemView(dlgVM);

      bool? showDlg = dlg.ShowDialog();

      if (showDlg.HasValue && showDlg.Value)
        return dlgVM.MaterialNumber;

      // Cancelling gives an empty string here, while RequestQuoteEmail gives null.
      return string.Empty;
    }

    public IPriceQuoteRequestInformation GetQuoteRequestInformation(IUserInfo userInfo, IDistributorService distributorService, string distributorWebsiteUrl, IDistributorAccountInfoExt distributorAccountInfoExt)
    {
      // This always returns null and shows no dialog.
      return null;
    }
  }
}
