/*
 * Extends the e-commerce client with order, cart, quote, recipient, shipping and purchasing
 * account operations. Orders are addressed by long id, and most calls also take the application
 * settings and a list of brands. Calls against a customer account take ICredentialsBase, while
 * customer searches and internal recipients take ISecuredCredentialsBase. Many order-level calls
 * return an IOperationResult<IOrderInfo>, and the add calls return a long.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.eCommerce;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IECommerceServiceClientWrapper : IECommerceServiceClient
    {
        /// <summary>
        /// All four item-add methods return a long. AddItemToOrder, AddMiscItemToOrder and
        /// AddPartToOrder take an IOrderItemInfoExtended, while AddItemToOrderUsingMaterialNumber
        /// instead takes a material number, order id, brand, other-brand description and quantity.
        /// </summary>
        long AddItemToOrder(IOrderItemInfoExtended orderItemInfoExtended, IApplicationSettings applicationSettings);
        long AddItemToOrderUsingMaterialNumber(string materialNumber, long orderId, IApplicationSettings applicationSettings, Brand brand, string otherBrandDescription, int quantity);
        long AddMiscItemToOrder(IOrderItemInfoExtended itemInfo, IApplicationSettings applicationSettings);
        /// <summary>
        /// Takes a purchase order number, a description and a customer contact, and returns a long.
        /// </summary>
        long AddOrderToUser(string purchaseOrderNo, string description, string customerContact, IApplicationSettings applicationSettings);
        long AddPartToOrder(IOrderItemInfoExtended partItemInfo, IApplicationSettings applicationSettings);
        /// <summary>
        /// Takes an existing IPurchasingAccountInfoExt together with the brands and credentials,
        /// and returns another IPurchasingAccountInfoExt.
        /// </summary>
        IPurchasingAccountInfoExt AuthenticatePurchasingAccount(List<Brand> brands, ICredentialsBase credentials, IApplicationSettings applicationSettings, IPurchasingAccountInfoExt purchasingAccountInfo);
        /// <summary>
        /// The batch deletes return a list of results, while the single DeleteOrder returns nothing
        /// and DeleteOrderItemFromOrder returns a bool.
        /// </summary>
        List<IDeleteOrderResult> DeleteMultipleOrders(List<long> orderIdList, IApplicationSettings applicationSettings);
        void DeleteOrder(long orderId, IApplicationSettings applicationSettings);
        bool DeleteOrderItemFromOrder(IOrderItemInfoExtended orderItemInfo, IApplicationSettings applicationSettings);
        List<IDeleteOperationResult> DeleteOrderItemsFromOrder(List<IOrderItemInfoExtended> orderItemInfos, IApplicationSettings applicationSettings);
        bool DeletePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt purchasingAccountInfoExt);
        /// <summary>
        /// The export takes the cart brands, the order id and a Jaldetia customer account instead
        /// of generic credentials.
        /// </summary>
        IOperationResult<IOrderInfo> ExportCart(IApplicationSettings applicationSettings, List<Brand> shoppingCartBrands, long orderId, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt);
        /// <summary>
        /// Customer search, its search fields, and its state field looked up by country code all
        /// require ISecuredCredentialsBase.
        /// </summary>
        IList<IRecipientInfo> FindCustomers(IEnumerable<ICustomerSearchFieldValue> searchParameters, ISecuredCredentialsBase credentials, IApplicationSettings applicationSettings, List<Brand> brands);
        /// <summary>
        /// Both recipient lookups are per order id and default isForCustomTool to false; only the
        /// internal variant needs secured credentials.
        /// </summary>
        IList<IRecipientInfo> GetAllInternalRecipients(ISecuredCredentialsBase secureCredentials, long orderId, IApplicationSettings applicationSettings, List<Brand> brands, bool isForCustomTool = false);
        IList<IRecipientInfo> GetAllRecipients(ICredentialsBase credentials, long orderId, IApplicationSettings applicationSettings, List<Brand> brands, bool isForCustomTool = false);
        /// <summary>
        /// Carrier options need both a recipient and a shipping address, while GetShippingAddresses
        /// needs only the recipient.
        /// </summary>
        IList<ICarrierInfo> GetCarrierShippingOptions(ICredentialsBase credentials, IRecipientInfo recipientInfo, IShippingAddress shippingAddress, IApplicationSettings applicationSettings, List<Brand> brands);
        IEnumerable<IOrderInfoExtended> GetCurrentUserOrders(IUser user, IApplicationSettings applicationSettings);
        IList<ICustomerSearchField> GetCustomersSearchFieldsWithOptions(ISecuredCredentialsBase credentials, IApplicationSettings applicationSettings, List<Brand> brands);
        ICustomerSearchField GetCustomersSearchStateField(string countryCode, ISecuredCredentialsBase credentials, IApplicationSettings applicationSettings, List<Brand> brands);
        IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIds, Brand brand, IApplicationSettings applicationSettings);
        IList<IJaldetiaUserInfoExt> GetJaldetiaUserInfos(IApplicationSettings applicationSettings, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfo);
        /// <summary>
        /// The misc item, spare part and tool lookups share one signature of order id, settings and
        /// brands, and each returns a list of long ids.
        /// </summary>
        IList<long> GetMiscItemsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands);
        /// <summary>
        /// Takes the order object instead of its id; requests and orderItemIds default to null.
        /// </summary>
        IOperationResult<IOrderInfo> GetOrderInfo(IOrder order, IApplicationSettings applicationSettings, ICredentialsBase credentials, IList<OrderInfoRequests> requests = null, List<long> orderItemIds = null);
        IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId, ICredentialsBase credentials, IApplicationSettings applicationSettings, List<Brand> brands);
        /// <summary>
        /// Credentials default to null here and in GetUserOrderInfo, while GetOrderInfoForReview
        /// requires them.
        /// </summary>
        IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(long orderId, IApplicationSettings applicationSettings, List<Brand> brands, ICredentialsBase credentials = null);
        IList<PurchasingAccountType> GetPurchasingAccountTypes(IApplicationSettings applicationSettings);
        IList<IPurchasingAccountInfoExt> GetPurchasingAccounts(IApplicationSettings applicationSettings);
        IList<IShippingAddress> GetShippingAddresses(ICredentialsBase credentials, IRecipientInfo recipientInfo, IApplicationSettings applicationSettings, List<Brand> brands, bool isForCustomTool = false);
        IList<long> GetSparePartsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands);
        IList<long> GetToolsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands);
        IOperationResult<IOrderInfo> GetUserOrderInfo(long orderId, IApplicationSettings applicationSettings, List<Brand> brands, ICredentialsBase credentials = null, IList<OrderInfoRequests> requests = null);
        IOperationResult<IOrderInfo> LinkPurchasingAccountToOrder(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, IPurchasingAccountInfoExt purchasingAccountInfo);
        /// <summary>
        /// RequestQuote returns an IOperationResult&lt;IOrderInfo&gt;, while SendQuoteFile takes
        /// the same arguments and returns only a bool.
        /// </summary>
        IOperationResult<IOrderInfo> RequestQuote(long orderId, string emailAddress, IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands);
        /// <summary>
        /// SaveAndValidatePurchasingAccount and ValidatePurchasingAccount share one signature, and
        /// each returns an IPurchasingAccountInfoExt.
        /// </summary>
        IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt accountInfo);
        bool SendQuoteFile(long orderId, string emailAddress, IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands);
        bool SendQuoteRequestToDistributors(long orderId, IPriceQuoteRequestInformation priceQuote, IApplicationSettings applicationSettings);
        IOperationResult<IOrderInfo> SubmitOrder(ICredentialsBase credentials, long orderId, IApplicationSettings applicationSettings, List<Brand> brands);
        bool UpdateOrder(IOrder order, IOrderInfo orderInfo, IApplicationSettings applicationSettings);
        /// <summary>
        /// Targets a single item by id, with a quantity, a part order number and a brand, and
        /// returns a bool.
        /// </summary>
        bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, IApplicationSettings applicationSettings, Brand brand);
        /// <summary>
        /// UpdateOrderItems applies one part number to a list of item ids, and
        /// UpdateOrderItemsTotalQuantity applies one quantity; both return an
        /// IOperationResult&lt;IOrderInfo&gt;.
        /// </summary>
        IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo, IApplicationSettings applicationSettings);
        IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity, IApplicationSettings applicationSettings);
        /// <summary>
        /// Recipient details are sent as a recipient, a shipping address and a carrier together,
        /// with credentials and brands.
        /// </summary>
        bool UpdateOrderRecipientDetails(long orderId, ICredentialsBase credentials, IRecipientInfoBase recipientInfoBase, IShippingAddress shippingAddress, ICarrierInfo carrierInfo, IApplicationSettings applicationSettings, List<Brand> brands);
        /// <summary>
        /// Takes a list of purchasing accounts and returns a list of the same type.
        /// </summary>
        IList<IPurchasingAccountInfoExt> UpsertPurchasingAccounts(IApplicationSettings applicationSettings, IList<IPurchasingAccountInfoExt> purchasingAccounts);
        IPurchasingAccountInfoExt ValidatePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt accountInfo);
    }
}
