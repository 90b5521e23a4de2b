/*
 * E-commerce service for item availability, customer search, orders and carts, quote requests,
 * recipients and shipping addresses, and purchasing accounts. Customer search, cart export, order
 * info, recipient and shipping-address calls take the brands involved as a list. Orders are
 * referred to by a long id. Purchasing accounts come back as IPurchasingAccountInfoExt from the
 * listing, upsert, validation and last-opened calls, so those results can be passed straight to
 * the calls that take an account.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using System.Collections.Generic;

namespace MiviNor.Interface.Provider
{
    public interface IECommerceDataProvider : IDataServiceProvider
    {
        /// <summary>
        /// Takes a single Brand, unlike the calls below that take a list of brands.
        /// </summary>
        IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIdList, Brand brand);
        IList<ICustomerSearchField> GetCustomersSearchFieldsWithOptions(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);
        /// <summary>
        /// Takes a country code in addition to the brands and purchasing account.
        /// </summary>
        ICustomerSearchField GetCustomersSearchFieldsStateOptions(string countryCode, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);

        IList<IRecipientInfo> FindCustomers(IEnumerable<ICustomerSearchFieldValue> searchParameters,
            List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);
        
        /// <summary>
        /// Adds an item by material number with a quantity and an otherBrandDescription text, and
        /// returns a long.
        /// </summary>
        long AddItemToOrderUsingMaterialNumber(string materialNumber, long orderId, Brand brand, string otherBrandDescription, int quantity);

        /// <summary>
        /// Send quote request to distributors.
        /// </summary>
        /// <param name="orderId">Order ID.</param>
        /// <param name="priceQuote">Contains information needed to build quote request.</param>
        /// <returns>True: email sent successfully.</returns>
        bool SendQuoteRequestToDistributors(long orderId, IPriceQuoteRequestInformation priceQuote);
        /// <summary>
        /// Pairs with GetLastOpenedOrderBrand, which takes no arguments and returns an
        /// IPurchasingAccountInfoExt.
        /// </summary>
        void SetLastOpenedOrderBrand(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfoExt);
        IPurchasingAccountInfoExt GetLastOpenedOrderBrand();
        /// <summary>
        /// Returns an IOperationResult that wraps the IOrderInfo rather than a bare order.
        /// </summary>
        IOperationResult<IOrderInfo> ExportCart(List<Brand> brands, long orderId, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt);
        /// <summary>
        /// requests defaults to null when no OrderInfoRequests are listed.
        /// </summary>
        IECommerceServiceResult GetOrderInfo(long orderId, ICredentialsBase credentials, List<Brand> brands, IList<OrderInfoRequests> requests = null);
        /// <summary>
        /// Takes secured credentials, while GetShippingAddresses takes ICredentialsBase plus an
        /// IRecipientInfo such as one returned here. isForCustomTool defaults to false and orderId
        /// to 0.
        /// </summary>
        IList<IRecipientInfo> GetRecipients(Interface.ISecuredCredentialsBase credentials, List<Brand> brands, bool isForCustomTool = false, long orderId = 0);
        IList<IShippingAddress> GetShippingAddresses(ICredentialsBase credentials, IRecipientInfo recipientInfo, List<Brand> brands, bool isForCustomTool = false);
        IList<PurchasingAccountType> GetPurchasingAccountTypes();
        IList<IPurchasingAccountInfoExt> GetPurchasingAccounts();
        /// <summary>
        /// Takes a list of accounts and returns a list of accounts.
        /// </summary>
        IList<IPurchasingAccountInfoExt> UpsertPurchasingAccounts(IList<IPurchasingAccountInfoExt> purchasingAccounts);
        bool DeletePurchasingAccount(IPurchasingAccountInfoExt purchasingAccountInfoExt);
        /// <summary>
        /// Has the same signature as SaveAndValidatePurchasingAccount below.
        /// </summary>
        IPurchasingAccountInfoExt ValidatePurchasingAccount(IPurchasingAccountInfoExt accountInfo);
        IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount(IPurchasingAccountInfoExt accountInfo);
        /// <summary>
        /// Returns nothing, and the order is identified by orderId together with secured
        /// credentials.
        /// </summary>
        void LinkPurchasingAccountToOrder(long orderId, ISecuredCredentialsBase credentials,
            IPurchasingAccountInfoExt purchasingAccountInfoExt);
        IList<IJaldetiaUserInfoExt> GetJaldetiaUserInfo(IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt);
    }
}
