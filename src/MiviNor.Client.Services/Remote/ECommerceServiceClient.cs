/*
 * Client-side proxy that turns order, cart-item, availability, recipient, quote and
 * purchasing-account operations into requests against the ECommerce service through the inherited
 * WebAccessor. Most simple calls are GETs whose parameters are chained onto a QueryStringBuilder
 * seeded from the caller's current query context. The richer calls POST a request-context object
 * instead, carrying QueryContextFields, an optional CredentialsBase built from the supplied
 * credentials, and the shared static test-mode flag read at the moment the request is built. Many
 * methods rethrow MiviNorECommerceException as ClientWebServiceException, and the
 * purchasing-account and authentication calls also pass any other exception through
 * MiviNorClient.WrapException. Where a method accepts an OnResult callback, it usually forwards it
 * unchanged to the accessor call.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContracts.User;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Common.Core.ThreadSafeCollections;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Holds no per-instance state of its own; every method builds a fresh query string or request
    /// context from its arguments, so one instance can serve calls for different orders, brands and
    /// settings in turn.
    /// </summary>
    public class ECommerceServiceClient : ServiceClient, IECommerceServiceClient
    {
        // Max timeout is 5 minutes.
        private const int MaxTimeoutMillis = 60000 * 5;

        /// <summary>
        /// Static, so it is shared by every instance and thread in the process; each request reads
        /// it when its query string or context is built, so a change affects only requests built
        /// afterwards.
        /// </summary>
        public static bool IsECommerceTestMode { get; set; }
        /// <summary>
        /// Read instead of IsECommerceTestMode only by GetRecipients, GetShippingAddresses and
        /// AuthenticateJaldetiaUserAccount, and only when their isForCustomTool argument is true.
        /// </summary>
        public static bool IsCustomToolECommerceTestMode { get; set; }

        /// <summary>
        /// The service path handed to the base constructor is the one the ServiceName passed to
        /// every WebAccessor call in this class refers to.
        /// </summary>
        public ECommerceServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/ECommerce.svc")
        {
        }

        /// <summary>
        /// Sends the purchase order number, description and customer contact as query parameters
        /// and returns the long the service yields for the new order; CopyOrder and MergeOrders
        /// return an order id in the same way.
        /// </summary>
        public long CreateOrder(string purchaseOrderNo, string description, string customerContact,
            IApplicationSettings applicationSettings, OnResult<long> cb = null)
        {
            // Every GET in this class starts from applicationSettings.CurrentQueryContext, so
            // applicationSettings must not be null or the call fails before any request is made.
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddPurchaseOrderNo(purchaseOrderNo)
                .AddDescription(description)
                .AddCustomerContact(customerContact);

            // The optional cb is forwarded as is; the same Get call both returns the value and
            // receives the callback.
            return WebAccessor.Get<long>(ServiceName, "CreateOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Virtual so a subclass can replace single-order removal; PurgeOrder and RecoverOrder send
        /// the same single OrderId parameter to different endpoints.
        /// </summary>
        public virtual bool RemoveOrder(long orderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<bool>(ServiceName, "RemoveOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Removes many orders with one GET per chunk of ids, joining the per-chunk delete results
        /// into one list in chunk order.
        /// </summary>
        public virtual List<IDeleteOrderResult> RemoveOrders(List<long> orderIds,
            IApplicationSettings applicationSettings, OnResult<List<IDeleteOrderResult>> cb = null)
        {
            // Collects results across chunks; if SplitIds yields no chunks, this empty list is
            // returned without any request being sent.
            List<IDeleteOrderResult> results = new List<IDeleteOrderResult>();
            // SplitIds breaks the id list into chunks so that each GET query string carries only
            // part of the ids; each chunk is sent on its own, one after another on the calling
            // thread.
            orderIds.SplitIds().ForEach(orderIdsInChunk =>
            {
                QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                    .AddOrderIds(orderIdsInChunk);

                // The same cb is passed to every chunk's request, and a failure in any chunk
                // escapes from ForEach, so the results already gathered are not returned.
                results.AddRange(WebAccessor.Get<List<IDeleteOrderResult>>(ServiceName, "RemoveOrders",
                    qsBuilder.ToString(), cb));
            });

            return results;
        }

        /// <summary>
        /// Sends only the order id; the bool returned is the service's answer for PurgeOrder,
        /// passed back unchanged.
        /// </summary>
        public bool PurgeOrder(long orderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<bool>(ServiceName, "PurgeOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Same single-id GET shape as RemoveOrder and PurgeOrder, aimed at the RecoverOrder
        /// endpoint.
        /// </summary>
        public bool RecoverOrder(long orderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<bool>(ServiceName, "RecoverOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Returns the long produced by the service for the copy; nothing here checks it.
        /// </summary>
        public long CopyOrder(long orderId, IApplicationSettings applicationSettings, OnResult<long> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<long>(ServiceName, "CopyOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// The result type is requested as the concrete SendOrderResult so the accessor has a class
        /// to build, then returned through the ISendOrderResult interface.
        /// </summary>
        public ISendOrderResult SendOrder(ISendOrderRequest request, IApplicationSettings applicationSettings,
            OnResult<SendOrderResult> cb = null)
        {
            // A null request, or a request without OrderInfo, returns null without contacting the
            // service, so callers must handle a null result as well as a service result.
            if (request == null || request.OrderInfo == null )
            {
                return null;
            }

            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(request.OrderInfo.OrderId)
                .AddEmailAddress(request.EmailAddress)
                .AddUserMessage(request.EmailUserMessage)
                .AddSendOrderMode(request.SendOrderMode);

            // Email address, user message and send mode travel with the order id in the query
            // string, so all four are part of the same GET.
            return WebAccessor.Get<SendOrderResult>(ServiceName, "SendOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Batch form of SendOrder: the ids come from OrderInfoList while the email, message and
        /// mode are shared by every order in the batch.
        /// </summary>
        public List<ISendOrderResult> SendOrders(ISendOrderRequest request, IApplicationSettings applicationSettings,
            OnResult<List<ISendOrderResult>> cb = null)
        {
            // Only a null request or null OrderInfoList short-circuits to null; an empty
            // OrderInfoList still reaches the service with no ids.
            if (request == null || request.OrderInfoList == null)
            {
                return null;
            }

            // Select is deferred, so the ids are read from OrderInfoList only when AddOrderIds
            // enumerates them; an element that is null throws at that point.
            var orderIds = request.OrderInfoList.Select(oi => oi.OrderId);

            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderIds(orderIds)
                .AddEmailAddress(request.EmailAddress)
                .AddUserMessage(request.EmailUserMessage)
                .AddSendOrderMode(request.SendOrderMode);

            // Unlike RemoveOrders, the ids are not split into chunks, so the whole list goes into
            // one query string.
            return WebAccessor.Get<List<ISendOrderResult>>(ServiceName, "SendOrders", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Returns the long from the MergeOrders endpoint; deleteSourceOrders is sent as a flag
        /// alongside the ids.
        /// </summary>
        public long MergeOrders(List<long> orderIds, bool deleteSourceOrders, IApplicationSettings applicationSettings,
            OnResult<long> cb = null)
        {
            // When AnyOpt reports no ids, 0 is returned and no request is sent, so callers can
            // treat 0 as nothing merged.
            if (!orderIds.AnyOpt())
            {
                return 0;
            }

            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderIds(orderIds)
                .AddDeleteSourceOrders(deleteSourceOrders);

            return WebAccessor.Get<long>(ServiceName, "MergeOrders", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Counterpart of MergeOrders that returns a list of longs from the SplitOrders endpoint
        /// instead of a single value.
        /// </summary>
        public List<long> SplitOrders(List<long> orderIds, bool deleteSourceOrders,
            IApplicationSettings applicationSettings,
            OnResult<List<long>> cb = null)
        {
            // With no ids a new empty list is returned without calling the service, rather than
            // null.
            if (!orderIds.AnyOpt())
            {
                return new List<long>();
            }

            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderIds(orderIds)
                .AddDeleteSourceOrders(deleteSourceOrders);

            return WebAccessor.Get<List<long>>(ServiceName, "SplitOrders", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Sends every editable order header field in one GET; each value, null ones included, is
        /// handed to its builder method, and how nulls are encoded is left to QueryStringBuilder.
        /// </summary>
        public virtual bool UpdateOrder(long orderId, string purchaseOrderNo, string description,
            DateTime? requestedDeliveryDateUtc,
            string endCustPurchaseOrderNo, string carrierAccount, string voucherCode, string confirmationEmail,
            string customerContact, string title, IApplicationSettings applicationSettings, List<Brand> brands,
            OnResult<bool> cb = null)
        {
            // A new QueryContext layers the caller's brand list over the current context for this
            // call only; applicationSettings.CurrentQueryContext itself is not modified.
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>(brands));

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddPurchaseOrderNo(purchaseOrderNo)
                .AddDescription(description)
                .AddRequestedDeliveryDateUtc(requestedDeliveryDateUtc)
                .AddEndCustPurchaseOrderNo(endCustPurchaseOrderNo)
                .AddCarrierAccount(carrierAccount)
                .AddVoucherCode(voucherCode)
                .AddConfirmationEmail(confirmationEmail)
                .AddCustomerContact(customerContact)
                .AddTitle(title);

            return WebAccessor.Get<bool>(ServiceName, "UpdateOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Adds one tool item under a single brand and returns the long produced by the service;
        /// originType tells the service how the item was added.
        /// </summary>
        public virtual long AddToolItemToOrder(long orderId, long toolItemId, ItemOriginType originType,
            IApplicationSettings applicationSettings, Brand brand, OnResult<long> cb = null)
        {
            // A single brand is wrapped in a one-element ListThreadSafe so the same QueryContext
            // constructor used for brand lists can be reused; the add, update and export calls for
            // one item follow this pattern.
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddOriginType(originType)
                .AddToolItemId(toolItemId);

            return WebAccessor.Get<long>(ServiceName, "AddToolItemToOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Same shape as AddToolItemToOrder, but the id is sent with AddMiscItemId to the misc-item
        /// endpoint.
        /// </summary>
        public virtual long AddMiscItemToOrder(long orderId, long miscItemId, ItemOriginType originType,
            IApplicationSettings applicationSettings, Brand brand, OnResult<long> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddOriginType(originType)
                .AddMiscItemId(miscItemId);

            return WebAccessor.Get<long>(ServiceName, "AddMiscItemToOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Spare parts are added by object id with no origin type, unlike tool and misc items.
        /// </summary>
        public virtual long AddSparePartToOrder(long orderId, long sparePartObjectId,
            IApplicationSettings applicationSettings, Brand brand, OnResult<long> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddSparePartObjectId(sparePartObjectId);

            return WebAccessor.Get<long>(ServiceName, "AddSparePartToOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Adds a line by material number rather than by id; otherBrandDescription and quantity
        /// travel in the same query string under the one brand.
        /// </summary>
        public virtual long AddMaterialNumberToOrder(long orderId, string materialNumber,
            IApplicationSettings applicationSettings, Brand brand, string otherBrandDescription, int quantity,
            OnResult<long> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddMaterialNumber(materialNumber)
                .AddOtherBrandDescription(otherBrandDescription)
                .AddQuantity(quantity);

            return WebAccessor.Get<long>(ServiceName, "AddMaterialNumberToOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Adds a product by object id under one brand and returns the service's long.
        /// </summary>
        public virtual long AddProductToOrder(long orderId, long objectId, IApplicationSettings applicationSettings,
            Brand brand, OnResult<long> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId)
                .AddObjectId(objectId);

            return WebAccessor.Get<long>(ServiceName, "AddProductToOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Adds many items in one POST: tool and misc ids as plain lists, spare parts and products
        /// as brand-to-ids dictionaries, and inventory items as objects.
        /// </summary>
        public virtual IAddItemsToOrderResult AddItemsToOrder(long orderId, IApplicationSettings applicationSettings,
            ItemOriginType originType = ItemOriginType.Manual, List<long> toolItemIds = null,
            List<long> miscItemIds = null,
            Dictionary<Brand, List<long>> sparePartObjectIds = null,
            Dictionary<Brand, List<long>> productObjectIds = null,
            List<IInventoryItemInfo> inventoryItems = null,
            OnResult<IAddItemsToOrderResult> cb = null)
        {
            // The ids go in the POST body, so they are not limited by query-string length and are
            // not chunked as in RemoveOrders; the query string argument of the Post call is null.
            AddItemsToOrderContext context = new AddItemsToOrderContext
            {
                OrderId = orderId,
                OriginType = originType,
                ToolItemIds = toolItemIds,
                MiscItemIds = miscItemIds,
                SparePartObjectIds = sparePartObjectIds,
                ProductObjectIds = productObjectIds,
                InventoryItems = inventoryItems?.Cast<InventoryItemInfo>().ToList(),
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext)
            };

            // No brand is added to QueryContextFields here; the dictionaries carry brand
            // information for spare parts and products themselves.
            return WebAccessor.Post<AddItemsToOrderContext, IAddItemsToOrderResult>(ServiceName, "AddItemsToOrder",
                null, context, cb);
        }

        /// <summary>
        /// Overload that takes per-item contexts instead of raw ids; it posts the same
        /// AddItemsToOrderContext type to the same endpoint, filling the ToolItems, MiscItems,
        /// SpareParts and Products members instead of the id members.
        /// </summary>
        public virtual IAddItemsToOrderResult AddItemsToOrder(long orderId, IApplicationSettings applicationSettings,
            ItemOriginType originType = ItemOriginType.Manual, List<IAddItemByIdContext> toolItems = null,
            List<IAddItemByIdContext> miscItems = null,
            List<IAddItemByIdContext> spareParts = null,
            List<IAddItemByIdContext> products = null,
            List<IInventoryItemInfo> inventoryItems = null,
            OnResult<IAddItemsToOrderResult> cb = null)
        {
            // Each ?. keeps a null argument null in the body; for non-null lists, Cast requires
            // every element to be the concrete AddItemByIdContext (or InventoryItemInfo),
            // otherwise ToList throws InvalidCastException before anything is sent.
            AddItemsToOrderContext context = new AddItemsToOrderContext
            {
                OrderId = orderId,
                OriginType = originType,
                ToolItems = toolItems?.Cast<AddItemByIdContext>().ToList(),
                MiscItems = miscItems?.Cast<AddItemByIdContext>().ToList(),
                SpareParts = spareParts?.Cast<AddItemByIdContext>().ToList(),
                Products = products?.Cast<AddItemByIdContext>().ToList(),
                InventoryItems = inventoryItems?.Cast<InventoryItemInfo>().ToList(),
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext)
            };

            // Same endpoint, body type and callback handling as the id-based overload.
            return WebAccessor.Post<AddItemsToOrderContext, IAddItemsToOrderResult>(ServiceName, "AddItemsToOrder",
                null, context, cb);
        }

        /// <summary>
        /// Removes a single order item under one brand and returns the service's bool.
        /// </summary>
        public virtual bool RemoveOrderItem(long orderItemId, IApplicationSettings applicationSettings, Brand brand, OnResult<bool> cb = null)
        {
            // MiviNorECommerceException is rethrown as ClientWebServiceException with the same
            // message and the original as inner exception. Callers catch the client type; other
            // exceptions propagate unchanged.
            try
            {
                // The QueryContext and query string are built inside the try, so a
                // MiviNorECommerceException raised while building them is wrapped too.
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                    .AddOrderItemId(orderItemId);

                return WebAccessor.Get<bool>(ServiceName, "RemoveOrderItem", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Batch removal of order items under one brand; unlike RemoveOrders, all ids go into one
        /// query string without chunking.
        /// </summary>
        public List<IDeleteOperationResult> RemoveOrderItems(List<long> orderItemIds,
            IApplicationSettings applicationSettings, Brand brand, OnResult<List<IDeleteOperationResult>> cb = null)
        {
            // As in RemoveOrderItem, only MiviNorECommerceException is translated to
            // ClientWebServiceException; other exceptions leave the method unchanged.
            try
            {
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderItemIds(orderItemIds);

                return WebAccessor.Get<List<IDeleteOperationResult>>(ServiceName, "RemoveOrderItems", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Returns the tool item ids in the order, filtered through the caller's brand list in the
        /// query context; GetMiscItemsInOrder and GetSparePartsInOrder differ only in endpoint.
        /// </summary>
        public IEnumerable<long> GetToolItemsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands, OnResult<IEnumerable<long>> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>(brands));
            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<IEnumerable<long>>(ServiceName, "GetToolItemsInOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Same GET as GetToolItemsInOrder aimed at the misc-item endpoint.
        /// </summary>
        public IEnumerable<long> GetMiscItemsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands, OnResult<IEnumerable<long>> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>(brands));
            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<IEnumerable<long>>(ServiceName, "GetMiscItemsInOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Same GET as GetToolItemsInOrder aimed at the spare-part endpoint.
        /// </summary>
        public IEnumerable<long> GetSparePartsInOrder(long orderId, IApplicationSettings applicationSettings, List<Brand> brands, OnResult<IEnumerable<long>> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>(brands));
            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<IEnumerable<long>>(ServiceName, "GetSparePartsInOrder", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Sends only the order id with the unmodified current context, so no brand filter is added
        /// here.
        /// </summary>
        public int GetOrderItemCount(long orderId, IApplicationSettings applicationSettings, OnResult<int> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderId(orderId);

            return WebAccessor.Get<int>(ServiceName, "GetOrderItemCount", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Changes one line's quantity under one brand; the value is sent as given and not checked
        /// here.
        /// </summary>
        public virtual bool UpdateOrderItemQuantity(long orderItemId, int quantity, IApplicationSettings applicationSettings, Brand brand,
            OnResult<bool> cb = null)
        {
            try
            {
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                    .AddOrderItemId(orderItemId)
                    .AddQuantity(quantity);

                return WebAccessor.Get<bool>(ServiceName, "UpdateOrderItemQuantity", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }


        /// <summary>
        /// Like UpdateOrderItemQuantity, but also sends partNo in the same GET so both values
        /// change in one request.
        /// </summary>
        public virtual bool UpdateOrderItem(long orderItemId, int quantity, string partNo,
            IApplicationSettings applicationSettings, Brand brand,
            OnResult<bool> cb = null)
        {
            try
            {
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                    .AddOrderItemId(orderItemId)
                    .AddQuantity(quantity)
                    .AddPartNo(partNo);

                return WebAccessor.Get<bool>(ServiceName, "UpdateOrderItem", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Applies one partNo to several order items at once and returns the service's result
        /// object instead of a bool.
        /// </summary>
        public virtual IECommerceServiceResult UpdateOrderItems(List<long> orderItemIds,
            string partNo, IApplicationSettings applicationSettings,
            OnResult<IECommerceServiceResult> cb = null)
        {
            try
            {
                // This QueryContext is built without a brand list, unlike the single-item updates,
                // which add the caller's brand.
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext);

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                    .AddOrderItemIds(orderItemIds)
                    .AddPartNo(partNo);

                return WebAccessor.Get<IECommerceServiceResult>(ServiceName, "UpdateOrderItems", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Sends one quantity for a set of order items to UpdateOrderItemsTotalQuantity; how that
        /// quantity is spread over the items is decided by the service.
        /// </summary>
        public virtual IECommerceServiceResult UpdateOrderItemsTotalQuantity(List<long> orderItemIds,
            int quantity, IApplicationSettings applicationSettings,
            OnResult<IECommerceServiceResult> cb = null)
        {
            try
            {
                QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext);

                QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                    .AddOrderItemIds(orderItemIds)
                    .AddQuantity(quantity);

                return WebAccessor.Get<IECommerceServiceResult>(ServiceName, "UpdateOrderItemsTotalQuantity", qsBuilder.ToString(), cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }


        /// <summary>
        /// Lists the current user's orders; with ownedByOnly left at false the flag is still sent,
        /// as false.
        /// </summary>
        public virtual IEnumerable<IOrderInfoBase> ListCurrentUserOrders(IApplicationSettings applicationSettings,
            bool ownedByOnly = false, OnResult<IEnumerable<IOrderInfoBase>> cb = null)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOwnedByOnly(ownedByOnly);

            return
                WebAccessor.Get<IEnumerable<IOrderInfoBase>>(ServiceName, "ListCurrentUserOrders", qsBuilder.ToString(),
                    cb);
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete]
        public virtual IEnumerable<IOrderInfoBase> ListOpenOrdersContainingToolItem(long toolItemId,
            IApplicationSettings applicationSettings, OnResult<IEnumerable<IOrderInfoBase>> cb = null)
        {
            // Looks up orders by tool item id with the current context and no brand list.
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolItemId(toolItemId);

            return WebAccessor.Get<IEnumerable<IOrderInfoBase>>(ServiceName, "ListOpenOrdersContainingToolItem",
                qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete]
        public virtual IEnumerable<IOrderInfoBase> ListOpenOrdersContainingToolAssembly(long toolAssemblyId,
            IApplicationSettings applicationSettings, OnResult<IEnumerable<IOrderInfoBase>> cb = null)
        {
            // Same lookup as ListOpenOrdersContainingToolItem, keyed by tool assembly id.
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);

            return WebAccessor.Get<IEnumerable<IOrderInfoBase>>(ServiceName, "ListOpenOrdersContainingToolAssembly",
                qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Downloads the exported cart as a raw Stream from DownloadData rather than a deserialized
        /// value.
        /// </summary>
        public virtual Stream ExportShoppingCart(long orderId, IApplicationSettings applicationSettings, Brand brand, OnResult<Stream> cb = null)
        {
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });

            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddOrderId(orderId);

            // Concatenating qsBuilder into the path calls its ToString, so the URL is ServiceName
            // + "/ExportShoppingCart?" + the query; nothing here reads, buffers or disposes the
            // returned stream.
            return WebAccessor.DownloadData(ServiceName + "/ExportShoppingCart?" + qsBuilder);
        }

        /// <summary>
        /// Exports several orders in one download, with all ids in the query string of a single
        /// URL.
        /// </summary>
        public Stream ExportOrders(List<long> orderIds, IApplicationSettings applicationSettings, string filePath)
        {
            QueryStringBuilder qsBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddOrderIds(orderIds);

            // Built like the ExportShoppingCart URL, but from the current context with no brand
            // list.
            return WebAccessor.DownloadData(ServiceName + "/ExportOrders?" + qsBuilder);
        }


        /// <summary>
        /// Posts a quote request for an order to the given list of recipient addresses, along with
        /// the requestor's details and a user message.
        /// </summary>
        public virtual bool SendQuoteRequestEmailToDistributors(long orderId, List<string> toEmailAddresses,
            IUserInfo requestorInfo, string userMessage, IApplicationSettings applicationSettings, bool updateUserInfo = false, OnResult<bool> cb = null)
        {
            // The requestor's interface value is projected onto a new concrete UserInfo with
            // CopyPropertiesTo so the body holds a concrete type; updateUserInfo is sent as
            // UpdateCurrentUserInfo.
            SendQuoteRequestContext EMailRequestContext = new SendQuoteRequestContext()
            {
                OrderId = orderId,
                ToEmailAddresses = toEmailAddresses,
                RequestorInfo = requestorInfo.CopyPropertiesTo(new UserInfo()),
                UpdateCurrentUserInfo = updateUserInfo,
                UserMessage = userMessage,
                IsECommerceTestMode = IsECommerceTestMode,
                QueryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext))
            };

            // A POST with a body and a null query string; the result is the service's bool.
            return WebAccessor.Post<SendQuoteRequestContext, bool>(ServiceName,
                "SendQuoteRequestEmailToDistributors", null, EMailRequestContext, cb);
        }

        /// <summary>
        /// Fetches availability for object ids under one brand; the test-mode flag is sent as a
        /// query parameter because this overload uses GET.
        /// </summary>
        public IEnumerable<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIds, Brand brand, IApplicationSettings applicationSettings, OnResult<IEnumerable<IItemGlobalAvailability>> cb = null)
        {
            // A null or empty id list returns a new empty list without a request, so callers never
            // get null from this guard.
            if (objectIds == null || objectIds.Count == 0)
            {
                return new List<IItemGlobalAvailability>();
            }
            // Here the single brand is the only brand filter; ids of several brands need the
            // dictionary overload below.
            QueryContext queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });
            QueryStringBuilder qsBuilder = new QueryStringBuilder(queryContext)
                .AddObjectIds(objectIds)
                .AddIsECommerceTestMode(IsECommerceTestMode);

            return WebAccessor.Get<IEnumerable<IItemGlobalAvailability>>(ServiceName, "GetGlobalAvailability", qsBuilder.ToString(), cb);
        }

        /// <summary>
        /// Brand-to-ids overload that POSTs to GetGlobalAvailabilityExt so each brand keeps its own
        /// id list.
        /// </summary>
        public IEnumerable<IItemGlobalAvailability> GetGlobalAvailability(Dictionary<Brand, List<long>> productObjectIds,
            IApplicationSettings applicationSettings, OnResult<IEnumerable<IItemGlobalAvailability>> cb = null)
        {
            // With no entries, a new empty list is returned and nothing is sent.
            if (!productObjectIds.AnyOpt())
            {
                return new List<IItemGlobalAvailability>();
            }

            // The body carries only the test flag and the dictionary; no QueryContextFields are
            // included, unlike the GET overload.
            var request = new GetGlobalAvailabilityContext { IsECommerceTestMode = IsECommerceTestMode, BrandToObjectIds = productObjectIds };
            return WebAccessor.Post<GetGlobalAvailabilityContext, IEnumerable<IItemGlobalAvailability>>(ServiceName, "GetGlobalAvailabilityExt", null, request, cb);
        }

        /// <summary>
        /// Looks up recipient choices, optionally for a given orderId; the default 0 is sent as is.
        /// </summary>
        public virtual IList<IRecipientInfo> GetRecipients(IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands, bool isForCustomTool = false,
            long orderId = 0, OnResult<IList<IRecipientInfo>> cb = null)
        {
            try
            {
                // Request-context POSTs wrap the brand-aware QueryContext in QueryContextFields
                // because the body carries fields rather than a query string.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));

                // Credentials are optional: null stays null, otherwise the interface is projected
                // onto a new concrete CredentialsBase; isForCustomTool chooses which static test
                // flag is sent.
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , QueryContextFields = queryContextFields
                    , OrderId = orderId
                    , IsECommerceTestMode = isForCustomTool ? IsCustomToolECommerceTestMode : IsECommerceTestMode
                };
                // Uses MaxTimeoutMillis, 300000 ms, rather than the accessor's default.
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<IRecipientInfo>>(ServiceName,
                    "GetRecipients", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Fetches shipping addresses for a recipient, with the same credential and custom-tool
        /// flag handling as GetRecipients.
        /// </summary>
        public virtual IList<IShippingAddress> GetShippingAddresses(IApplicationSettings applicationSettings,
            IRecipientInfo recipientInfo, ICredentialsBase credentials, List<Brand> brands,
            bool isForCustomTool = false, OnResult<IList<IShippingAddress>> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                // The as cast sends RecipientInfo only if the argument is that concrete class; any
                // other IRecipientInfo implementation, or null, puts null in the body.
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , RecipientInfo = recipientInfo as RecipientInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = isForCustomTool ? IsCustomToolECommerceTestMode : IsECommerceTestMode
                };

                // Waits up to 100000 ms, 100 seconds, which is shorter than MaxTimeoutMillis.
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<IShippingAddress>>(ServiceName,
                    "GetShippingAddresses", null, requestContext, cb, maxTimeoutMillis: 100000);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Lists carriers for a recipient and shipping address; there is no isForCustomTool here,
        /// so IsECommerceTestMode is the flag sent.
        /// </summary>
        public virtual IList<ICarrierInfo> GetCarriers(IApplicationSettings applicationSettings,
            IRecipientInfo recipientInfo, IShippingAddress shippingAddress,
            ICredentialsBase credentials, List<Brand> brands, OnResult<IList<ICarrierInfo>> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));

                // Both as casts yield null in the body when the argument is not the concrete
                // RecipientInfo or ShippingAddress class.
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , RecipientInfo = recipientInfo as RecipientInfo
                    , ShippingAddress = shippingAddress as ShippingAddress
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<ICarrierInfo>>(ServiceName, "GetCarriers",
                    null, requestContext, cb, maxTimeoutMillis: 100000);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Saves the recipient, shipping address and carrier on an order in one POST.
        /// </summary>
        public virtual bool UpdateOrderRecipientDetails(IApplicationSettings applicationSettings, long orderId,
            IRecipientInfoBase recipientInfoBase, IShippingAddress shippingAddress, ICarrierInfo carrierInfo,
            ICredentialsBase credentials, List<Brand> brands, OnResult<bool> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));

                // Each as cast sends null for its member when the argument is not the matching
                // concrete class, so the service receives whichever of the three survive the
                // casts.
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , RecipientInfo = recipientInfoBase as RecipientInfo
                    , ShippingAddress = shippingAddress as ShippingAddress
                    , CarrierInfo = carrierInfo as CarrierInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, bool>(ServiceName, "UpdateOrderRecipientDetails",
                    null, requestContext, cb, maxTimeoutMillis: 100000);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Asks the service to fill in prices and availability for an order under one brand,
        /// allowing MaxTimeoutMillis, 300000 ms, for the reply.
        /// </summary>
        public virtual bool PopulatePriceAndAvailability(IApplicationSettings applicationSettings,
            long orderId, ICredentialsBase credentials, Brand brand,
            OnResult<bool> cb = null)
        {
            try
            {
                // A single brand is wrapped in a one-element list, as in the single-item GET
                // calls, before going into QueryContextFields.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand }));

                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                // Returns the service's bool; a MiviNorECommerceException is rethrown as
                // ClientWebServiceException.
                return WebAccessor.Post<ECommerceServiceRequestContext, bool>(ServiceName,
                    "PopulatePriceAndAvailability", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// This method has no try/catch, so MiviNorECommerceException reaches the caller
        /// unwrapped, unlike the similar order calls.
        /// </summary>
        public virtual IECommerceServiceResult GetOrderInfo(IApplicationSettings applicationSettings,
            long orderId, ICredentialsBase credentials,
            List<Brand> brands, IList<OrderInfoRequests> requests = null,
            List<long> orderItemIds = null, OnResult<IECommerceServiceResult> cb = null)
        {
            // Built outside any try block, so an exception raised while preparing the request also
            // leaves the method as is.
            QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
            ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
            {
                CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                , OrderId = orderId
                , QueryContextFields = queryContextFields
                , OrderInfoRequests = requests
                , OrderItemIds = orderItemIds
                , IsECommerceTestMode = IsECommerceTestMode
            };

            // requests and orderItemIds default to null and go into the body untouched;
            // interpreting null is left to the service.
            return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                "GetOrderInfo", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
        }

        /// <summary>
        /// Same body as GetOrderInfo without the request list or item ids, posted to
        /// GetOrderInfoForReview and wrapped in the usual try/catch.
        /// </summary>
        public virtual IECommerceServiceResult GetOrderInfoForReview(IApplicationSettings applicationSettings,
            long orderId, ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));

                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "GetOrderInfoForReview", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Submits the order with the optional credentials and brand list, allowing 300000 ms for
        /// the result.
        /// </summary>
        public virtual IECommerceServiceResult SubmitOrder(IApplicationSettings applicationSettings, long orderId,
            ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "SubmitOrder", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Requests a quote and passes the target address in EmailAddressToSendDocTo; SendQuotePdf
        /// sends an identical body to a different endpoint.
        /// </summary>
        public virtual IECommerceServiceResult RequestQuote(IApplicationSettings applicationSettings, long orderId,
            string emailAddressToSendQuotePdfTo,
            ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                // The only field that differs from SubmitOrder is EmailAddressToSendDocTo,
                // carrying the address to send the quote to.
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , EmailAddressToSendDocTo = emailAddressToSendQuotePdfTo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "RequestQuote", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Call to the eCommerce.svc service to generate a PDF of an ECommerce cart for a selected
        /// distributor.  Sends the resultant PDF to the email address provided.
        /// </summary>
        /// <param name="applicationSettings">Current application settings</param>
        /// <param name="orderId">ID of the order for which to send the PDF quote</param>
        /// <param name="emailAddressToSendQuotePdfTo">Email address to which to send the PDF</param>
        /// <param name="credentials">Optional credentials for the e-commerce service</param>
        /// <param name="brands">Brands of the order</param>
        /// <param name="cb">Optional: Result callback object</param>
        public virtual IECommerceServiceResult SendQuotePdf(IApplicationSettings applicationSettings, long orderId,
            string emailAddressToSendQuotePdfTo,
            ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            // Body and timeout match RequestQuote; only the endpoint name differs.
            try
            {
                // Brand list and current context are combined exactly as in RequestQuote.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , OrderId = orderId
                    , EmailAddressToSendDocTo = emailAddressToSendQuotePdfTo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "SendQuotePdf", null, requestContext, cb, maxTimeoutMillis: MaxTimeoutMillis);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Fetches the customer search fields with their options, with no order id and a 100000 ms
        /// timeout.
        /// </summary>
        public virtual IList<ICustomerSearchField> GetCustomerSearchFieldsWithOptions(
            IApplicationSettings applicationSettings, ICredentialsBase credentials,
            List<Brand> brands, OnResult<IList<ICustomerSearchField>> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<ICustomerSearchField>>(ServiceName,
                    "GetCustomerSearchFieldsWithOptions", null, requestContext, cb, maxTimeoutMillis: 100000);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Fetches the states for countryCode as one CustomerSearchField, requested as the concrete
        /// type and returned through ICustomerSearchField.
        /// </summary>
        public virtual ICustomerSearchField GetStates(IApplicationSettings applicationSettings, string countryCode,
            ICredentialsBase credentials, List<Brand> brands, OnResult<CustomerSearchField> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , CountryCode = countryCode
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                // The concrete CustomerSearchField type parameter matches the callback's type, so
                // cb and the return value share one type.
                return WebAccessor.Post<ECommerceServiceRequestContext, CustomerSearchField>(ServiceName, "GetStates",
                    null, requestContext, cb, maxTimeoutMillis: 100000);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Searches customers using the supplied field values and returns them as recipient infos.
        /// </summary>
        public virtual IList<IRecipientInfo> GetCustomers(IApplicationSettings applicationSettings,
            ICredentialsBase credentials,
            IList<ICustomerSearchFieldValue> customerSearchFieldValues, List<Brand> brands,
            OnResult<IList<IRecipientInfo>> cb = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , CustomerSearchFieldValues = customerSearchFieldValues
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                // No maxTimeoutMillis is passed here, so the accessor's default timeout applies.
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<IRecipientInfo>>(ServiceName,
                    "GetCustomers", null, requestContext, cb);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Exports the cart against a Jaldetia customer account; the callback is named result
        /// rather than cb, and no credentials are sent.
        /// </summary>
        public IECommerceServiceResult ExportCart(IApplicationSettings applicationSettings,
            List<Brand> shoppingCartBrands, long orderId, IJaldetiaCustomerAccountInfo customerAccountInfo,
            OnResult<IECommerceServiceResult> result = null)
        {
            try
            {
                // Scopes the context to the cart's brands, which may differ from the brands in the
                // current settings.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(
                    applicationSettings.CurrentQueryContext,
                    new ListThreadSafe<Brand>(shoppingCartBrands)));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaCustomerAccountInfo = customerAccountInfo
                    , OrderId = orderId
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                // The customer account info is placed in the body as the interface value given,
                // without the CopyPropertiesTo step used for credentials.
                var res = WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "ExportCart", null, requestContext, result);

                return res;
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Posts a Jaldetia user account for the service to check and returns the account info the
        /// service sends back.
        /// </summary>
        public IJaldetiaUserAccountInfo ValidateJaldetiaUserAccount(IApplicationSettings applicationSettings,
            JaldetiaUserAccountInfo accountInfo,
            OnResult<IJaldetiaUserAccountInfo> result = null)
        {
            try
            {
                // Passes null for the brand list, so this context carries no brand filter, unlike
                // the order calls that pass brands.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaUserAccountInfo = accountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                var res = WebAccessor.Post<ECommerceServiceRequestContext, IJaldetiaUserAccountInfo>(ServiceName,
                    "ValidateJaldetiaUserAccount", null, requestContext, result);
                return res;
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Customer-account counterpart of ValidateJaldetiaUserAccount, with the same null brand
        /// list and test-flag handling.
        /// </summary>
        public IJaldetiaCustomerAccountInfo ValidateJaldetiaCustomerAccount(IApplicationSettings applicationSettings,
            JaldetiaCustomerAccountInfo accountInfo,
            OnResult<IJaldetiaCustomerAccountInfo> result = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaCustomerAccountInfo = accountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                var res = WebAccessor.Post<ECommerceServiceRequestContext, IJaldetiaCustomerAccountInfo>(ServiceName,
                    "ValidateJaldetiaCustomerAccount", null, requestContext, result);
                return res;
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Same body as ValidateJaldetiaCustomerAccount, sent to the endpoint whose name says it
        /// saves the account before validating it.
        /// </summary>
        public IJaldetiaCustomerAccountInfo SaveAndValidateJaldetiaCustomerAccount(IApplicationSettings applicationSettings,
            JaldetiaCustomerAccountInfo accountInfo,
            OnResult<IJaldetiaCustomerAccountInfo> result = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaCustomerAccountInfo = accountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                var res = WebAccessor.Post<ECommerceServiceRequestContext, IJaldetiaCustomerAccountInfo>(ServiceName,
                    "SaveAndValidateJaldetiaCustomerAccount", null, requestContext, result);
                return res;
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// User-account counterpart of SaveAndValidateJaldetiaCustomerAccount with the same body
        /// shape.
        /// </summary>
        public IJaldetiaUserAccountInfo SaveAndValidateJaldetiaUserAccount(IApplicationSettings applicationSettings,
            JaldetiaUserAccountInfo accountInfo,
            OnResult<IJaldetiaUserAccountInfo> result = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaUserAccountInfo = accountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                var res = WebAccessor.Post<ECommerceServiceRequestContext, IJaldetiaUserAccountInfo>(ServiceName,
                    "SaveAndValidateJaldetiaUserAccount", null, requestContext, result);
                return res;
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
        }

        /// <summary>
        /// Authenticates a Jaldetia user account with optional credentials and brands;
        /// isForCustomTool selects the custom-tool test flag, as in GetRecipients.
        /// </summary>
        public IJaldetiaUserAccountInfo AuthenticateJaldetiaUserAccount(IApplicationSettings applicationSettings,
            List<Brand> brands,
            ICredentialsBase credentials,
            IJaldetiaUserAccountInfo accountInfo,
            bool isForCustomTool = false,
            OnResult<IJaldetiaUserAccountInfo> result = null)
        {
            try
            {
                // Unlike the validate and save calls, this context includes the caller's brand
                // list.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand>(brands)));

                // Exceptions other than MiviNorECommerceException go through
                // MiviNorClient.WrapException. This catch must stay after the specific one, or
                // that one is never reached.
                ECommerceServiceRequestContext authenticationRequestConext = new ECommerceServiceRequestContext
                {
                    CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , JaldetiaUserAccountInfo = accountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = isForCustomTool ? IsCustomToolECommerceTestMode : IsECommerceTestMode
                };

                // A ClientWebServiceException thrown from the first catch is not caught by the
                // general catch beside it, because sibling catch clauses never handle exceptions
                // thrown by one another.
                return WebAccessor.Post<ECommerceServiceRequestContext, IJaldetiaUserAccountInfo>(ServiceName,
                    "AuthenticateJaldetiaUserAccount", null, authenticationRequestConext, result);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                // The object returned by WrapException is what gets thrown, so callers see its
                // type rather than the original exception.
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// Links the given user and customer accounts to an order in one POST, with optional
        /// credentials and no brand filter.
        /// </summary>
        public IECommerceServiceResult LinkPurchasingAccountToOrder(IApplicationSettings applicationSettings,
            long orderId,
            ICredentialsBase credentials,
            IJaldetiaUserAccountInfo jaldetiaUserAccountInfo,
            IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo,
            OnResult<IECommerceServiceResult> result = null)
        {
            try
            {
                // Passes null for brands, as in the other Jaldetia account calls apart from
                // authentication.
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    OrderId = orderId
                    , CredentialsBase = credentials != null ? credentials.CopyPropertiesTo(new CredentialsBase()) : null
                    , JaldetiaUserAccountInfo = jaldetiaUserAccountInfo
                    , JaldetiaCustomerAccountInfo = jaldetiaCustomerAccountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };

                return WebAccessor.Post<ECommerceServiceRequestContext, IECommerceServiceResult>(ServiceName,
                    "LinkPurchasingAccountToOrder", null, requestContext, result);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// Lists the users of a Jaldetia customer account; only that account info, the context and
        /// the test flag go in the body.
        /// </summary>
        public IList<IJaldetiaUserInfo> GetJaldetiaUserInfos(IApplicationSettings applicationSettings,
            IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo,
            OnResult<IList<IJaldetiaUserInfo>> result = null)
        {
            try
            {
                QueryContextFields queryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext, null));
                ECommerceServiceRequestContext requestContext = new ECommerceServiceRequestContext
                {
                    JaldetiaCustomerAccountInfo = jaldetiaCustomerAccountInfo
                    , QueryContextFields = queryContextFields
                    , IsECommerceTestMode = IsECommerceTestMode
                };
                return WebAccessor.Post<ECommerceServiceRequestContext, IList<IJaldetiaUserInfo>>(ServiceName,
                    "GetJaldetiaUserInfos", null, requestContext, result);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// The endpoint name ListPurchasingAccountTypes differs from this method's name; the query
        /// string is null, so no query context is sent.
        /// </summary>
        public List<short> GetPurchasingAccountTypes(IApplicationSettings applicationSettings,
            OnResult<List<short>> pa = null)
        {
            try
            {
                // Returns the raw list of shorts the service gives back.
                return WebAccessor.Get<List<short>>(ServiceName, "ListPurchasingAccountTypes", null);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// A bare GET with a null query string; which user is meant comes from the service side,
        /// not from any parameter here.
        /// </summary>
        public IPurchasingAccounts GetPurchasingAccountsForCurrentUser(IApplicationSettings applicationSettings,
            OnResult<IPurchasingAccounts> result = null)
        {
            try
            {
                // Exceptions are translated in the same two steps as the other purchasing-account
                // calls.
                return WebAccessor.Get<IPurchasingAccounts>(ServiceName,
                    "GetPurchasingAccountsForCurrentUser", null);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// Posts the full PurchasingAccounts object as the body to
        /// SavePurchasingAccountsForCurrentUser and returns the accounts the service sends back.
        /// </summary>
        public IPurchasingAccounts UpsertPurchasingAccounts(IApplicationSettings applicationSettings,
            PurchasingAccounts purchasingAccounts,
            OnResult<IPurchasingAccounts> result = null)
        {
            try
            {
                // The concrete PurchasingAccounts type is both the parameter and the POST body
                // type, with no query string.
                return WebAccessor.Post<PurchasingAccounts, IPurchasingAccounts>(ServiceName,
                    "SavePurchasingAccountsForCurrentUser", null, purchasingAccounts, result);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }

        /// <summary>
        /// Deletes one purchasing account identified by its id and type.
        /// </summary>
        public bool DeletePurchasingAccount(IApplicationSettings applicationSettings,
            IPurchasingAccountInfoExt purchasingAccountInfoExt,
            OnResult<bool> result = null)
        {
            try
            {
                // The type travels as its ToString() text; a null purchasingAccountInfoExt throws
                // NullReferenceException here, which the general catch passes through
                // WrapException.
                QueryStringBuilder qsb =
                    new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext))
                        .AddPurchasingAccountId(purchasingAccountInfoExt.Id)
                        .AddPurchasingAccountType(purchasingAccountInfoExt.Type.ToString());

                // Returns the service's bool for the delete and forwards the result callback.
                return WebAccessor.Get<bool>(ServiceName,
                    "DeletePurchasingAccount", qsb.ToString(), result);
            }
            catch (MiviNorECommerceException mle)
            {
                throw new ClientWebServiceException(mle.Message, mle);
            }
            catch (Exception exc)
            {
                throw MiviNorClient.WrapException(exc);
            }
        }
    }
}
