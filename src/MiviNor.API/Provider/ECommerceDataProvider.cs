/*
 * Serves the shop features by forwarding each call to the e-commerce service wrapper along with
 * the application settings: availability, customer search, adding items and quote requests to
 * orders, purchasing accounts, cart export, and order, recipient and shipping data. Most methods
 * are direct pass-throughs. The customer search methods first decide credentials from the brand
 * list, and GetRecipients chooses between internal and general recipient lookups. The provider
 * also keeps the brands and purchasing account of the last opened order in memory, for later reads
 * on the same instance.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.Provider;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Enumerations.Shop;

namespace MiviNor.API.Provider
{
  public class ECommerceDataProvider : DataProviderBase, IECommerceDataProvider
  {
    /// <summary>
    /// Set only by SetLastOpenedOrderBrand; null until the first call.
    /// </summary>
    IPurchasingAccountInfoExt _lastPurchasingAccountInfoExt;
    private readonly IECommerceServiceClientWrapper _eCommerceServiceClient;

    /// <summary>
    /// Starts as MiviNor until SetLastOpenedOrderBrand replaces it.
    /// </summary>
    private List<Brand> _lastOpenedOrderBrands = new List<Brand>
    {
      Brand.MiviNor
    };

    /// <summary>
    /// Passes the tool client on to the base, so it is non-null here only if the caller supplied
    /// one.
    /// </summary>
    public ECommerceDataProvider(IToolSelectionClient toolClient, IECommerceServiceClientWrapper eCommerceServiceClient, IApplicationSettings applicationSettings)
      : base(toolClient, applicationSettings)
    {
      _eCommerceServiceClient = eCommerceServiceClient;
    }

    public IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIdList, Brand brand)
    {
      // Only the presence of the tool client is checked; the lookup itself goes through the
      // e-commerce wrapper.
      if (ToolSelectionClient == null)
      {
        throw new System.NullReferenceException("ToolSelectionClient");
      }
      return _eCommerceServiceClient.GetGlobalAvailability(objectIdList, brand, AppSettings);
    }

    public IList<ICustomerSearchField> GetCustomersSearchFieldsWithOptions(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
    {
      // When the brand list includes MiviNor, no session credentials are looked up and null is
      // sent; other brands need credentials for the given purchasing account.
      ISecuredCredentialsBase credentials = brands.Contains(Brand.MiviNor) ? null : SessionHandler.RetrieveCurrentCredentials(brands, purchasingAccountInfo);
      return _eCommerceServiceClient.GetCustomersSearchFieldsWithOptions(credentials, AppSettings, brands);
    }

    public ICustomerSearchField GetCustomersSearchFieldsStateOptions(string countryCode, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
    {
      // Same credential rule as above; a mixed list such as MiviNor plus another brand still sends
      // null credentials.
      ISecuredCredentialsBase credentials = brands.Contains(Brand.MiviNor) ? null : SessionHandler.RetrieveCurrentCredentials(brands, purchasingAccountInfo);
      return _eCommerceServiceClient.GetCustomersSearchStateField(countryCode, credentials, AppSettings, brands);
    }

    public IList<IRecipientInfo> FindCustomers(IEnumerable<ICustomerSearchFieldValue> searchParameters, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
    {
      // A null brands list throws at Contains before any lookup, as in the two methods above.
      ISecuredCredentialsBase credentials = brands.Contains(Brand.MiviNor) ? null : SessionHandler.RetrieveCurrentCredentials(brands, purchasingAccountInfo);
      return _eCommerceServiceClient.FindCustomers(searchParameters, credentials, AppSettings, brands);
    }

    public long AddItemToOrderUsingMaterialNumber(string materialNumber, long orderId, Brand brand, string otherBrandDescription, int quantity)
    {
      // Brand, description and quantity go straight to the service; no validation happens here.
      return _eCommerceServiceClient.AddItemToOrderUsingMaterialNumber(materialNumber, orderId, AppSettings, brand, otherBrandDescription, quantity);
    }

    public bool SendQuoteRequestToDistributors(long orderId, IPriceQuoteRequestInformation priceQuote)
    {
      return _eCommerceServiceClient.SendQuoteRequestToDistributors(orderId, priceQuote, AppSettings);
    }

    public void SetLastOpenedOrderBrand(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfoExt)
    {
      // Stores the caller's list reference, not a copy, so later changes to that list show through
      // this field.
      _lastOpenedOrderBrands = brands;
      _lastPurchasingAccountInfoExt = purchasingAccountInfoExt;
    }

    public IPurchasingAccountInfoExt GetLastOpenedOrderBrand()
    {
      // Returns the purchasing account from the last SetLastOpenedOrderBrand call, not the brands;
      // null before any call.
      return _lastPurchasingAccountInfoExt;
    }

    public IList<PurchasingAccountType> GetPurchasingAccountTypes()
    {
      return _eCommerceServiceClient.GetPurchasingAccountTypes(AppSettings);
    }

    public IList<IPurchasingAccountInfoExt> GetPurchasingAccounts()
    {
      return _eCommerceServiceClient.GetPurchasingAccounts(AppSettings);
    }

    public IList<IPurchasingAccountInfoExt> UpsertPurchasingAccounts(IList<IPurchasingAccountInfoExt> purchasingAccounts)
    {
      return _eCommerceServiceClient.UpsertPurchasingAccounts(AppSettings, purchasingAccounts);
    }

    public bool DeletePurchasingAccount(IPurchasingAccountInfoExt purchasingAccountInfoExt)
    {
      return _eCommerceServiceClient.DeletePurchasingAccount(AppSettings, purchasingAccountInfoExt);
    }

    public IPurchasingAccountInfoExt ValidatePurchasingAccount(IPurchasingAccountInfoExt accountInfo)
    {
      return _eCommerceServiceClient.ValidatePurchasingAccount(AppSettings, accountInfo);
    }

    public IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount(IPurchasingAccountInfoExt accountInfo)
    {
      return _eCommerceServiceClient.SaveAndValidatePurchasingAccount(AppSettings, accountInfo);
    }

    public void LinkPurchasingAccountToOrder(long orderId, ISecuredCredentialsBase credentials, IPurchasingAccountInfoExt purchasingAccountInfoExt)
    {
      // The explicit cast throws InvalidCastException if the credentials object does not also
      // implement ICredentialsBase; null passes through unchanged.
      _eCommerceServiceClient.LinkPurchasingAccountToOrder(AppSettings, orderId, (ICredentialsBase)credentials, purchasingAccountInfoExt);
    }

    public IList<IJaldetiaUserInfoExt> GetJaldetiaUserInfo(IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt)
    {
      return _eCommerceServiceClient.GetJaldetiaUserInfos(AppSettings, jaldetiaCustomerAccountInfoExt);
    }

    public IOperationResult<IOrderInfo> ExportCart(List<Brand> brands, long orderId, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt)
    {
      // The service's operation result is returned unchanged.
      return _eCommerceServiceClient.ExportCart(AppSettings, brands, orderId, jaldetiaCustomerAccountInfoExt);
    }

    public IECommerceServiceResult GetOrderInfo(long orderId, ICredentialsBase credentials, List<Brand> brands, IList<OrderInfoRequests> requests = null)
    {
      // A null requests list, the default, is forwarded as is.
      return _eCommerceServiceClient.GetOrderInfo(AppSettings,orderId,credentials,brands,requests);
    }

    public IList<IRecipientInfo> GetRecipients(ISecuredCredentialsBase credentials, List<Brand> brands, bool isForCustomTool = false, long orderId = 0)
    {
      // Null credentials skip the internal check and use the general lookup; only internal
      // accounts get the internal recipient list.
      if (credentials != null && credentials.IsInternalAccount)
      {
        return _eCommerceServiceClient.GetAllInternalRecipients(credentials, orderId, AppSettings, brands, isForCustomTool);
      }
      // orderId defaults to 0 and is forwarded unchanged to either lookup.
      return _eCommerceServiceClient.GetAllRecipients(credentials, orderId, AppSettings, brands, isForCustomTool);
    }

    public IList<IShippingAddress> GetShippingAddresses(ICredentialsBase credentials, IRecipientInfo recipientInfo, List<Brand> brands, bool isForCustomTool = false)
    {
      // Takes plain ICredentialsBase, unlike GetRecipients, so no internal-account branch applies.
      return _eCommerceServiceClient.GetShippingAddresses(credentials, recipientInfo, AppSettings, brands, isForCustomTool);
    }
  }
}
