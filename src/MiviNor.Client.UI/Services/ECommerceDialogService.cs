/*
 * Shows modal e-commerce dialogs and turns what the user entered into return values. Each method
 * builds a view model, passes it to its view and calls ShowDialog. The view model is read only
 * when the dialog returns true, and otherwise the method returns null. The class is exported
 * through MEF as IECommerceDialogService.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.UI.Views;
using MiviNor.Client.UI.Views.Order;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface.User;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.UI.Services
{
  [Export(typeof(IECommerceDialogService))]
  public class ECommerceDialogService : IECommerceDialogService
  {
    /// <summary>
    /// Returns the Email the view model holds when the dialog closes with true. The default address
    /// is only handed to the view model and is never returned directly.
    /// </summary>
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

    public IRecipientInfo SelectCustomer(IContext context, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
    {
      SoltetorSearchViewModel dlgVM = new SoltetorSearchViewModel(context, brands, purchasingAccountInfo);
      SearchCustomers dlg = new SearchCustomers(dlgVM);

      bool? showDlg = dlg.ShowDialog();

      if (showDlg.HasValue && showDlg.Value)
      {
        // Confirming without a selected customer gives null, the same as cancelling.
        if (dlgVM.SelectedCustomerInfo == null)
          return null;

        // Returns the customer info held inside the selected entry rather than the entry itself.
        return dlgVM.SelectedCustomerInfo.CustomerInfo;
      }

      return null;
    }

    public IFreeFormToolItemInfo GetFreeFormToolItemInfo(Brand brand, bool showBrandSelection = true,
      List<Brand> excludeBrandsFromSelection = null, bool showQuantity = false)
    {
      AddFreeformItemViewModel dlgVM = new AddFreeformItemViewModel(brand, showBrandSelection, excludeBrandsFromSelection, showQuantity);
      AddFreeformItemView dlg = new AddFreeformItemView(dlgVM);

      bool? showDlg = dlg.ShowDialog();

      // MaterialNumber is trimmed with no null check, so a confirmed dialog must leave it
      // non-null. OtherBrandText may be null and then stays null.
      if (showDlg.HasValue && showDlg.Value)
        return new FreeFormToolItemInfo
        {
          MaterialNumber = dlgVM.MaterialNumber.Trim(),
          Brand = dlgVM.SelectedBrand,
          OtherBrandText = dlgVM.OtherBrandText?.Trim(),
          Quantity = dlgVM.Quantity
        };

      // Cancelling gives null, as RequestQuoteEmail does.
      return null;
    }

    public IPriceQuoteRequestInformation GetQuoteRequestInformation(IUserInfo userInfo, IDistributorService distributorService, string distributorWebsiteUrl, IDistributorAccountInfoExt distributorAccountInfoExt)
    {
      // This always returns null and shows no dialog.
      return null;
    }
  }
}
