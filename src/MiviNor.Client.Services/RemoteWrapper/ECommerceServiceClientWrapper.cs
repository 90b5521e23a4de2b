/*
 * Wraps the e-commerce service client in the interface the rest of the client uses, and adds
 * in-memory caches keyed by order or by brand, user and recipient. Recipient, shipping address,
 * carrier and order price reads go through ConcurrentDictionary.GetOrAdd, so the remote call runs
 * only when the key has no entry yet. Calls that change an order first drop that order's cache
 * entries and then call the inherited service method, so the next read fetches fresh data.
 * Purchasing account calls create a PurchasingAccountClient for each call over the shared service
 * client. InvalidateCaches empties the recipient and shipping address caches.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using MiviNor.DataContracts.eCommerce;
using CustomerSearchFieldValue = MiviNor.DataContracts.eCommerce.CustomerSearchFieldValue;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Services.RemoteWrapper
{
    /// <summary>
    /// Inherits the service calls from ECommerceServiceClient. The five dictionaries below are
    /// per-instance state that lives as long as the wrapper.
    /// </summary>
    public class ECommerceServiceClientWrapper : ECommerceServiceClient, IECommerceServiceClientWrapper
    {
        /// <summary>
        /// Order info per order id. Methods that change an order remove its entry before calling
        /// the service.
        /// </summary>
        private readonly ConcurrentDictionary<long, IOrderInfo> _orderIdToOrderInfoMap =
            new ConcurrentDictionary<long, IOrderInfo>();

        /// <summary>
        /// Shipping address lists keyed by sorted brands, user name, recipient id and sales
        /// organization. Emptied by InvalidateCaches.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<IShippingAddress>> _recipientToShippingAddressesMap =
            new ConcurrentDictionary<string, IList<IShippingAddress>>();

        /// <summary>
        /// Recipient lists keyed by sorted brands, user name and order id. Emptied by
        /// InvalidateCaches.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<IRecipientInfo>> _recipientsMap =
            new ConcurrentDictionary<string, IList<IRecipientInfo>>();

        /// <summary>
        /// Carrier lists keyed like the shipping address cache plus the shipping address id.
        /// InvalidateCaches does not clear this one.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<ICarrierInfo>> _carrierInfosMap =
            new ConcurrentDictionary<string, IList<ICarrierInfo>>();

        /// <summary>
        /// Price and availability per order id. A null result is removed right after it is added,
        /// so only successful lookups stay. Item-changing methods clear the order's entry.
        /// </summary>
        private readonly ConcurrentDictionary<long, IOrderPriceInformation> _priceAndAvailabilityMap =
            new ConcurrentDictionary<long, IOrderPriceInformation>();

        /// <summary>
        /// Passes the client to the base service client. All caches start empty.
        /// </summary>
        public ECommerceServiceClientWrapper(IMiviNorClient miviNorClient)
            : base(miviNorClient)
        {
        }

        /// <summary>
        ///     Get a list of orders for Current User
        /// </summary>
        public IEnumerable<IOrderInfoExtended> GetCurrentUserOrders(
            IUser user,
            IApplicationSettings applicationSettings)
        {
            // The Select is deferred, so each enumeration of the result builds new
            // OrderInfoExtended wrappers, each pairing an order with the given user.
            return ListCurrentUserOrders(applicationSettings).Select(
                orderInfo => new OrderInfoExtended(orderInfo, user));
        }

        /// <summary>
        ///     Add order to User
        /// </summary>
        public long AddOrderToUser(
            string purchaseOrderNo,
            string description,
            string customerContact,
            IApplicationSettings applicationSettings)
        {
            // Returns the id the service gives the new order. No cache is touched because no entry
            // exists for a new order yet.
            return CreateOrder(purchaseOrderNo, description, customerContact, applicationSettings);
        }

        /// <summary>
        ///     Returns the requested order information
        /// </summary>
        public IOperationResult<IOrderInfo> GetUserOrderInfo(
            long orderId,
            IApplicationSettings applicationSettings,
            List<Brand> brands,
            ICredentialsBase credentials = null,
            IList<OrderInfoRequests> requests = null)
        {
            // Always calls the service; no cache is read. A null requests list is passed through
            // unchanged.
            return new DataOperationResult<IOrderInfo>(GetOrderInfo(applicationSettings, orderId, credentials, brands, requests));
        }

        /// <summary>
        /// On a cache miss, asks the service for the order with only price and availability. It
        /// returns the service's success flag and warnings along with the built price info. On a
        /// cache hit, the result is built from the stored value.
        /// </summary>
        public IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(long orderId,
            IApplicationSettings applicationSettings, List<Brand> brands, ICredentialsBase credentials = null)
        {
            // Set only inside the GetOrAdd factory. It stays null when the order already had a
            // cached value and no factory ran.
            IOperationResult<IOrderPriceInformation> operationResult = null;

            // Under concurrent calls for the same id the factory can run more than once, but the
            // dictionary keeps a single value.
            var priceAndAvailabilityInformation = _priceAndAvailabilityMap.GetOrAdd(orderId, key =>
            {
                // Restricting the request to RESPONSE_PRICEANDAVAILABILITY limits what the service
                // returns to the part this method needs.
                var eCommerceServiceResult = GetOrderInfo(applicationSettings, orderId, credentials, brands,
                    new List<OrderInfoRequests>
                    {
                        OrderInfoRequests.RESPONSE_PRICEANDAVAILABILITY
                    });

                var orderInfo = eCommerceServiceResult.OrderInfo;

                // Created before success is known so the service's warnings and errors reach the
                // caller even on failure. Model stays null unless the branch below fills it.
                operationResult = new DataOperationResult<IOrderPriceInformation>(
                    eCommerceServiceResult.IsSuccess,
                    null,
                    eCommerceServiceResult.WarningsAndErrors);

                // A failed or empty lookup returns null, and that null entry is removed after
                // GetOrAdd so the next call asks the service again.
                IOrderPriceInformation orderPriceInfo = null;

                if (eCommerceServiceResult.IsSuccess && orderInfo != null)
                {
                    // Maps each OrderItemId to its PriceAndAvailability. ToDictionary throws if
                    // two items share an OrderItemId.
                    orderPriceInfo = new OrderPriceInformation(orderInfo,
                        orderInfo.OrderItems.ToDictionary(p => p.OrderItemId, q => q.PriceAndAvailability));

                    operationResult.Model = orderPriceInfo;
                }

                return orderPriceInfo;
            });

            if (priceAndAvailabilityInformation == null)
            {
                IOrderPriceInformation removedPriceInfo;
                // TryRemove returns false and does nothing if another call has already removed the
                // key.
                _priceAndAvailabilityMap.TryRemove(orderId, out removedPriceInfo);
            }

            // The fallback runs on a cache hit. Example: a second call for order 42 skips the
            // factory, so operationResult is null and the result is success=true with the cached
            // info and no warnings.
            return operationResult ??
                   new DataOperationResult<IOrderPriceInformation>(priceAndAvailabilityInformation != null,
                       priceAndAvailabilityInformation, null);
        }

        /// <summary>
        /// Returns a list of tool Ids in the order
        /// </summary>
        public IList<long> GetToolsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands)
        {
            // ToList materializes the ids into a list, as the interface's IList return type
            // requires.
            return GetToolItemsInOrder(orderId, applicationSettings, brands).ToList();
        }

        public IList<long> GetMiscItemsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands
            )
        {
            // The base prefix sends the call to the inherited service method instead of back into
            // this wrapper method.
            return base.GetMiscItemsInOrder(orderId, applicationSettings, brands).ToList();
        }

        /// <summary>
        ///     Delete an order for a User
        /// </summary>
        public void DeleteOrder(long orderId, IApplicationSettings applicationSettings)
        {
            // Only the order info entry is removed here; the price cache is left as is.
            IOrderInfo _;
            _orderIdToOrderInfoMap.TryRemove(orderId, out _);
            // The cache entry is dropped before the service call, so it is gone even if the remote
            // delete fails.
            RemoveOrder(orderId, applicationSettings);
        }

        /// <summary>
        ///     Delete multiple orders for a User
        /// </summary>
        public List<IDeleteOrderResult> DeleteMultipleOrders(List<long> orderIdList, IApplicationSettings applicationSettings)
        {
            // Forwards the id list to the service and returns its per-order results; no cache
            // entries are removed here.
            return RemoveOrders(orderIdList, applicationSettings);
        }

        /// <summary>
        /// Update an order
        /// </summary>
        public bool UpdateOrder(
            IOrder order,
            IOrderInfo orderInfo,
            IApplicationSettings applicationSettings)
        {
            // The cache key comes from order.Info.OrderId, while the values sent below come from
            // orderInfo.
            IOrderInfo _;
            _orderIdToOrderInfoMap.TryRemove(order.Info.OrderId, out _);

            // Price data is dropped as well, so the next price lookup for this order reloads it.
            IOrderPriceInformation price;
            _priceAndAvailabilityMap.TryRemove(order.Info.OrderId, out price);

            // The order id comes from order and every editable field from orderInfo, including the
            // brands the service call uses.
            return UpdateOrder(
                order.Info.OrderId,
                orderInfo.PurchaseOrderNo,
                orderInfo.Description,
                orderInfo.RequestedDeliveryDate,
                orderInfo.EndCustPurchaseOrderNo,
                orderInfo.PayeeCarrierAccount,
                orderInfo.VoucherCode,
                orderInfo.ConfirmationEmail,
                orderInfo.CustomerContact,
                orderInfo.Title,
                applicationSettings,
                orderInfo.Brands);
        }

        /// <summary>
        /// Add item to order
        /// </summary>
        public long AddItemToOrder(IOrderItemInfoExtended orderItemInfoExtended, IApplicationSettings applicationSettings)
        {
            // Both caches for the owning order are cleared before either add path runs, and even
            // when neither path applies.
            IOrderInfo _;
            _orderIdToOrderInfoMap.TryRemove(orderItemInfoExtended.Owner.Info.OrderId, out _);

            IOrderPriceInformation price;
            _priceAndAvailabilityMap.TryRemove(orderItemInfoExtended.Owner.Info.OrderId, out price);

            // A positive assembly tool item id takes precedence. When it is set, OrderNumber is
            // ignored.
            if (orderItemInfoExtended.AssemblyToolItemId > 0)
            {
                return AddToolItemToOrder(
                    orderItemInfoExtended.Owner.Info.OrderId,
                    orderItemInfoExtended.AssemblyToolItemId,
                    orderItemInfoExtended.ItemOriginType,
                    applicationSettings,
                    orderItemInfoExtended.Brand);
            }

            // An order number that is empty or only whitespace counts as absent.
            if (!string.IsNullOrWhiteSpace(orderItemInfoExtended.OrderNumber))
            {
                // Quantity is cast to int before it is sent.
                return AddMaterialNumberToOrder(orderItemInfoExtended.Owner.Info.OrderId,
                    orderItemInfoExtended.OrderNumber,
                    applicationSettings,
                    orderItemInfoExtended.Brand,
                    orderItemInfoExtended.OtherBrandDescription,
                    (int)orderItemInfoExtended.Quantity);
            }

            // Returns 0 when the item has neither a tool item id nor an order number, and no
            // service call is made.
            return 0;
        }

        public long AddMiscItemToOrder(IOrderItemInfoExtended itemInfo, IApplicationSettings applicationSettings)
        {
            // Only the price cache entry is cleared here; the order info entry for the order
            // stays.
            IOrderPriceInformation price;
            _priceAndAvailabilityMap.TryRemove(itemInfo.Owner.Info.OrderId, out price);
            // Calls the inherited overload that takes the order id directly, using the owning
            // order's id.
            return AddMiscItemToOrder(itemInfo.Owner.Info.OrderId, itemInfo.AssemblyMiscItemId, itemInfo.ItemOriginType, applicationSettings,
                itemInfo.Brand);
        }

        /// <summary>
        /// Get order information
        /// </summary>
        public IOperationResult<IOrderInfo> GetOrderInfo(
            IOrder order,
            IApplicationSettings applicationSettings,
            ICredentialsBase credentials,
            IList<OrderInfoRequests> requests = null,
            List<long> orderItemIds = null)
        {
            // Brands come from the order itself. Null requests or item ids are passed through to
            // the service call unchanged.
            return new DataOperationResult<IOrderInfo>(GetOrderInfo(applicationSettings, order.Info.OrderId,
                credentials, order.Info.Brands, requests, orderItemIds));
        }

        /// <summary>
        ///     Delete specific order-item from order
        /// </summary>
        public bool DeleteOrderItemFromOrder(
            IOrderItemInfoExtended orderItemInfo,
            IApplicationSettings applicationSettings)
        {
            IOrderInfo _;
            // Both the order info cache and the cached price and availability entry for the order
            // are cleared here.
            _orderIdToOrderInfoMap.TryRemove(orderItemInfo.Owner.Info.OrderId, out _);

            IOrderPriceInformation price;
            _priceAndAvailabilityMap.TryRemove(orderItemInfo.Owner.Info.OrderId, out price);

            // The item's own brand is sent with the delete request.
            return RemoveOrderItem(orderItemInfo.OrderItemId, applicationSettings, orderItemInfo.Brand);
        }

        /// <summary>
        /// Delete multiple order-items for an order
        /// </summary>
        public List<IDeleteOperationResult> DeleteOrderItemsFromOrder(List<IOrderItemInfoExtended> orderItemInfos, IApplicationSettings applicationSettings)
        {
            // A null or empty list returns null and makes no service call.
            if (orderItemInfos != null && orderItemInfos.Any())
            {
                // Clears both caches for each item's owning order. Several items from one order
                // just repeat a removal that has already happened.
                orderItemInfos.ForEach(x =>
                {
                    IOrderInfo _;
                    _orderIdToOrderInfoMap.TryRemove(x.Owner.Info.OrderId, out _);

                    IOrderPriceInformation price;
                    _priceAndAvailabilityMap.TryRemove(x.Owner.Info.OrderId, out price);
                });

                // All item ids go in one batch call, and the batch uses the brand of the first
                // item only.
                return
                    RemoveOrderItems(
                        orderItemInfos.Select(o => o.OrderItemId).ToList(),
                        applicationSettings,
                        orderItemInfos[0].Brand);
            }

            return null;
        }

        /// <summary>
        /// Edit an order item
        /// </summary>
        public bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, IApplicationSettings applicationSettings, 
            Brand brand)
        {
            // The base prefix reaches the inherited method of the same name rather than this one.
            return base.UpdateOrderItem(orderItemId, quantity, partOrderNumber, applicationSettings, brand);
        }

        /// <summary>
        ///     Get all external Recipients for a user
        /// </summary>
        public IList<IRecipientInfo> GetAllRecipients(
            ICredentialsBase credentials,
            long orderId, 
            IApplicationSettings applicationSettings,
            List<Brand> brands,
            bool isForCustomTool = false)
        {
            // Brands are sorted before joining, so [B, A] and [A, B] give the same key. Example:
            // brands A,B, user "u" and order 42 give the joined brands, then "-u-42".
            // isForCustomTool is not in the key, so it only affects the first fetch for that key.
            var key = string.Format(
                "{0}-{1}-{2}",
                brands.OrderBy(b => b).ToCsv(b => b.ToString()), credentials.UserName, orderId);

            // The remote lookup runs only when the key is missing. The list is then reused until
            // InvalidateCaches clears it.
            return _recipientsMap.GetOrAdd(key,
                k => GetRecipients(applicationSettings, credentials, brands, isForCustomTool, orderId));
        }

        /// <summary>
        ///     Gets ShippingAddresses for Recipient (of a given user)
        /// </summary>
        public IList<IShippingAddress> GetShippingAddresses(
            ICredentialsBase credentials,
            IRecipientInfo recipientInfo,
            IApplicationSettings applicationSettings,
            List<Brand> brands, bool isForCustomTool = false)
        {
            // Keyed per recipient and sales organization, so the same recipient id in two sales
            // organizations gets separate entries. Unlike the other keys, here ToCsv is called
            // with no selector.
            var key = string.Format(
                "{0}-{1}-{2}-{3}",
                brands.OrderBy(b => b).ToCsv(),
                credentials.UserName,
                recipientInfo.RecipientId,
                recipientInfo.SalesOrganization);

            // The isForCustomTool flag only matters on the first fetch for a key, because later
            // calls return the stored list.
            return
                _recipientToShippingAddressesMap.GetOrAdd(key,
                    k => GetShippingAddresses(applicationSettings, recipientInfo, credentials, brands, isForCustomTool));
        }

        /// <summary>
        ///     Gets CarrierShippingOptions for Recipient (of a given user)
        /// </summary>
        public IList<ICarrierInfo> GetCarrierShippingOptions(
            ICredentialsBase credentials,
            IRecipientInfo recipientInfo,
            IShippingAddress shippingAddress,
            IApplicationSettings applicationSettings,
            List<Brand> brands)
        {
            // Adds the shipping address id to the recipient part of the key, so every address of a
            // recipient gets its own carrier list.
            var key = string.Format(
                "{0}-{1}-{2}-{3}-{4}",
                brands.OrderBy(b => b).ToCsv(b => b.ToString()),
                credentials.UserName,
                recipientInfo.RecipientId,
                recipientInfo.SalesOrganization,
                shippingAddress.ShippingAddressId);

            // This list is cached for the life of the wrapper instance.
            return
                _carrierInfosMap.GetOrAdd(key,
                    k => GetCarriers(applicationSettings, recipientInfo, shippingAddress, credentials, brands));
        }

        /// <summary>
        ///     Export a Shopping Cart backup
        /// </summary>
        public void ExportOrder(
            long orderId,
            string destinationFilePath,
            IApplicationSettings applicationSettings,
            Brand brand)
        {
            // The service returns the shopping cart export, and FileUtil writes it to the given
            // path.
            var file = ExportShoppingCart(orderId, applicationSettings, brand);
            FileUtil.WriteStreamToFile(file, destinationFilePath);
        }

        public ISendOrderResult SendOrder(ISendOrderRequest sendOrderRequest, IApplicationSettings applicationSettings)
        {
            // Forwards to the inherited SendOrder; no cache entries are removed.
            return base.SendOrder(sendOrderRequest, applicationSettings);
        }

        public IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo, IApplicationSettings applicationSettings)
        {
            // Wraps the inherited result in a DataOperationResult; no cache entries are removed.
            return new DataOperationResult<IOrderInfo>(base.UpdateOrderItems(orderItemIds, partNo, applicationSettings));
        }

        public IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity, IApplicationSettings applicationSettings)
        {
            // Same wrapping as UpdateOrderItems, for a quantity change on the listed items.
            return new DataOperationResult<IOrderInfo>(base.UpdateOrderItemsTotalQuantity(orderItemIds, quantity, applicationSettings));
        }

        public IOperationResult<IOrderInfo> SubmitOrder(ICredentialsBase credentials, long orderId, IApplicationSettings applicationSettings, List<Brand> brands)
        {
            IOrderInfo _;
            // Only the order info entry is dropped before submitting; the price cache entry stays.
            _orderIdToOrderInfoMap.TryRemove(orderId, out _);

            return new DataOperationResult<IOrderInfo>(SubmitOrder(applicationSettings, orderId, credentials, brands));
        }

        public bool UpdateOrderRecipientDetails(long orderId, ICredentialsBase credentials, IRecipientInfoBase recipientInfoBase, IShippingAddress shippingAddress, ICarrierInfo carrierInfo, IApplicationSettings applicationSettings, List<Brand> brands)
        {
            // Converts each interface value to its data contract type. Null optional inputs stay
            // null, while credentials are always copied.
            var recipientInfo = recipientInfoBase == null ? null : recipientInfoBase.CopyPropertiesTo(new DataContracts.eCommerce.RecipientInfo());
            var shippingAddress1 = shippingAddress == null ? null : shippingAddress.CopyPropertiesTo(new DataContracts.eCommerce.ShippingAddress());
            var carrierInfo1 = carrierInfo == null ? null : carrierInfo.CopyPropertiesTo(new DataContracts.eCommerce.CarrierInfo());
            var clientcredentials = credentials.CopyPropertiesTo(new DataContracts.CredentialsBase());
            
            IOrderInfo _;
            // Both caches for the order are cleared before the update call runs.
            _orderIdToOrderInfoMap.TryRemove(orderId, out _);

            IOrderPriceInformation orderPriceInformation;
            _priceAndAvailabilityMap.TryRemove(orderId, out orderPriceInformation);

            // Sends the copied contract objects, not the caller's originals.
            return UpdateOrderRecipientDetails(applicationSettings, orderId, recipientInfo, shippingAddress1, carrierInfo1, clientcredentials, brands);
        }

        public IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId, ICredentialsBase credentials, IApplicationSettings applicationSettings, List<Brand> brands)
        {
            // Always calls the service; no cache is read or cleared.
            return new DataOperationResult<IOrderInfo>(GetOrderInfoForReview(applicationSettings, orderId, credentials, brands));
        }

        public IOperationResult<IOrderInfo> RequestQuote(long orderId, string emailAddress, IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands)
        {
            // Wraps the service's quote result; caches are not touched.
            return new DataOperationResult<IOrderInfo>(RequestQuote(applicationSettings, orderId, emailAddress, credentials, brands));
        }

        public bool SendQuoteFile(long orderId, string emailAddress, IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands)
        {
            // Only the success flag of the PDF send reaches the caller.
            return SendQuotePdf(applicationSettings, orderId, emailAddress, credentials, brands).IsSuccess;
        }

        public IList<ICustomerSearchField> GetCustomersSearchFieldsWithOptions(ISecuredCredentialsBase credentials, IApplicationSettings applicationSettings,
            List<Brand> brands)
        {
            // Forwards with the arguments reordered to match the inherited signature.
            return GetCustomerSearchFieldsWithOptions(applicationSettings, credentials, brands);
        }

        public ICustomerSearchField GetCustomersSearchStateField(string countryCode, ISecuredCredentialsBase credentials, IApplicationSettings applicationSettings,
            List<Brand> brands)
        {
            // The state field is looked up for the given country code.
            return GetStates(applicationSettings, countryCode, credentials, brands);
        }

        public IList<IRecipientInfo> FindCustomers(IEnumerable<ICustomerSearchFieldValue> searchParameters, ISecuredCredentialsBase credentials,
            IApplicationSettings applicationSettings, List<Brand> brands)
        {
            // Search values are copied into contract objects before the call.
            return GetCustomers(applicationSettings, credentials, ToCustomerSearchFieldValueContracts(searchParameters), brands);
        }

        public long AddItemToOrderUsingMaterialNumber(string materialNumber, long orderId, IApplicationSettings applicationSettings, Brand brand, string otherBrandDescription, int quantity)
        {
            // Only the price cache entry is cleared; the order info entry for the order stays.
            IOrderPriceInformation price;
            _priceAndAvailabilityMap.TryRemove(orderId, out price);
            return AddMaterialNumberToOrder(orderId, materialNumber, applicationSettings, brand, otherBrandDescription, quantity);
        }

        public bool SendQuoteRequestToDistributors(long orderId, IPriceQuoteRequestInformation priceQuote, IApplicationSettings applicationSettings)
        {
            // Distributors are materialized to a list before the call.
            return SendQuoteRequestEmailToDistributors(orderId, priceQuote.Distributors.ToList(),
                priceQuote.UserInfo,
                priceQuote.AdditionalInfo, applicationSettings, priceQuote.IsUpdateInfo);
        }

        /// <summary>
        /// Clears only the recipient and shipping address caches. The other three dictionaries keep
        /// their entries.
        /// </summary>
        public void InvalidateCaches()
        {
            _recipientsMap.Clear();
            _recipientToShippingAddressesMap.Clear();
        }

        /// <summary>
        /// Copies Name, Option and Text into the data contract type that the alias at the top of
        /// the file names. The Cast lets the list use the interface type.
        /// </summary>
        private IList<ICustomerSearchFieldValue> ToCustomerSearchFieldValueContracts(
            IEnumerable<ICustomerSearchFieldValue> searchFields)
        {
            return
                searchFields.Select(fieldValue => new CustomerSearchFieldValue
                    {
                        Name = fieldValue.Name,
                        Option = fieldValue.Option,
                        Text = fieldValue.Text
                    })
                    .Cast<ICustomerSearchFieldValue>().ToList();
        }

        public long AddPartToOrder(IOrderItemInfoExtended partItemInfo, IApplicationSettings applicationSettings)
        {
            IOrderInfo orderInfo;
            // The discard drops the bool that TryRemove returns; the removed value is not used.
            _ = _orderIdToOrderInfoMap.TryRemove(partItemInfo.Owner.Info.OrderId, out orderInfo);

            IOrderPriceInformation price;
            _ = _priceAndAvailabilityMap.TryRemove(partItemInfo.Owner.Info.OrderId, out price);
            // Adds the item by its spare part object id to the owning order.
            return AddSparePartToOrder(partItemInfo.Owner.Info.OrderId, partItemInfo.SparePartObjectId, applicationSettings,
                partItemInfo.Brand);
        }

        public IList<long> GetSparePartsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands)
        {
            // The base prefix calls the inherited method; ToList materializes the ids.
            return base.GetSparePartsInOrder(orderId, applicationSettings, brands).ToList();
        }

        public IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIds,
            Brand brand,
            IApplicationSettings applicationSettings)
        {
            // Zero is the enum's default value. It is replaced with the application's current
            // brand.
            if (brand == 0)
                brand = applicationSettings.CurrentBrand;

            return base.GetGlobalAvailability(objectIds, brand, applicationSettings).ToList();
        }

        public IList<IRecipientInfo> GetAllInternalRecipients(ISecuredCredentialsBase secureCredentials, long orderId, IApplicationSettings applicationSettings,
            List<Brand> brands, bool isForCustomTool = false)
        {
            // Unlike GetAllRecipients, this result is not cached, so every call goes to the
            // service.
            return GetRecipients(applicationSettings, secureCredentials, brands, isForCustomTool, orderId);
        }

        public IOperationResult<IOrderInfo> ExportCart(IApplicationSettings applicationSettings,
            List<Brand> shoppingCartBrands, long orderId, IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt)
        {
            // Each call creates a new PurchasingAccountClient over the shared service client from
            // the base class, so no purchasing account state is kept between calls.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).ExportCart(shoppingCartBrands,
                orderId, jaldetiaCustomerAccountInfoExt);
        }

        public IList<PurchasingAccountType> GetPurchasingAccountTypes(IApplicationSettings applicationSettings)
        {
            // Builds a new PurchasingAccountClient for this call, like every purchasing account
            // method below.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).GetPurchasingAccountTypes();
        }

        public IList<IPurchasingAccountInfoExt> GetPurchasingAccounts(IApplicationSettings applicationSettings)
        {
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).GetPurchasingAccounts();
        }

        public IList<IPurchasingAccountInfoExt> UpsertPurchasingAccounts(IApplicationSettings applicationSettings, IList<IPurchasingAccountInfoExt> purchasingAccounts)
        {
            // Returns the account list that the purchasing account client gives back after the
            // upsert.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).UpsertPurchasingAccounts(
                purchasingAccounts);
        }

        public bool DeletePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt purchasingAccountInfoExt)
        {
            // Returns the purchasing account client's bool result for the delete.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).DeletePurchasingAccount(
                purchasingAccountInfoExt);
        }

        public IPurchasingAccountInfoExt ValidatePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt accountInfo)
        {
            // Validates only; SaveAndValidatePurchasingAccount is the method that also saves.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).ValidatePurchasingAccount(accountInfo);
        }

        public IPurchasingAccountInfoExt SaveAndValidatePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt accountInfo)
        {
            // Saves the account and then validates it through the purchasing account client.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).SaveAndValidatePurchasingAccount(accountInfo);
        }

        public IPurchasingAccountInfoExt AuthenticatePurchasingAccount(List<Brand> brands, ICredentialsBase credentials,
            IApplicationSettings applicationSettings, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            // The arguments are reordered for the purchasing account client: brands, then account,
            // then credentials.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).AuthenticatePurchasingAccount(brands,
                purchasingAccountInfo, credentials);
        }

        public IOperationResult<IOrderInfo> LinkPurchasingAccountToOrder(IApplicationSettings applicationSettings, long orderId,
            ICredentialsBase credentials, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            // Passes order id, account and credentials in the order the purchasing account client
            // expects.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).LinkPurchasingAccountToOrder(
                orderId, purchasingAccountInfo, credentials);
        }

        public IList<IJaldetiaUserInfoExt> GetJaldetiaUserInfos(IApplicationSettings applicationSettings,
            IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfo)
        {
            // Gets the user infos for the given customer account through a new
            // PurchasingAccountClient.
            return new PurchasingAccountClient(_miviNorClient.ECommerceServiceClient, applicationSettings).GetJaldetiaUserInfos(jaldetiaCustomerAccountInfo);
        }
    }
}
