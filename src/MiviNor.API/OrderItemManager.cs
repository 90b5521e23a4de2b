/*
 * Carries out order-item operations by forwarding each call to the e-commerce service client
 * wrapper, adding the application settings captured at construction. Calls that need buyer
 * credentials first obtain them from SessionHandler.RetrieveCurrentCredentials for the given
 * brands and order. Three methods add logic of their own: AddCatalogItemToOrder builds a per-brand
 * id map and checks the count of returned items, GetAllRecipients picks an internal or external
 * recipient lookup from the credentials, and UpdateOrderRecipientDetails skips credentials when
 * the order has an unspecified brand. The service result is returned unchanged.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Shop;

namespace MiviNor.API
{
    public class OrderItemManager : IOrderItemManager
    {
        /// <summary>
        /// Both dependencies are set only by the constructor and are passed into every service
        /// call.
        /// </summary>
        readonly IECommerceServiceClientWrapper _eCommerceServiceClient;
        readonly IApplicationSettings _applicationSettings;

        public OrderItemManager(IECommerceServiceClientWrapper eCommerceServiceClient,
            IApplicationSettings applicationSettings)
        {
            _eCommerceServiceClient = eCommerceServiceClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Static factory that builds the same object as the constructor, returned as the
        /// interface.
        /// </summary>
        public static IOrderItemManager CreateOrderItemManager(IECommerceServiceClientWrapper eCommerceClient,
            IApplicationSettings applicationSettings)
        {
            return new OrderItemManager(eCommerceClient, applicationSettings);
        }

        public long AddOrderItemToOrder(IOrderItemInfoExtended orderItemInfoExtended)
        {
            // Returns the service's long result unchanged.
            return _eCommerceServiceClient.AddItemToOrder(orderItemInfoExtended, _applicationSettings);
        }

        public bool DeleteOrderItemFromOrder(IOrderItemInfoExtended orderItemInfo)
        {
            return _eCommerceServiceClient.DeleteOrderItemFromOrder(orderItemInfo, _applicationSettings);
        }

        public List<IDeleteOperationResult> DeleteOrderItemsFromOrder(List<IOrderItemInfoExtended> orderItemInfos)
        {
            return _eCommerceServiceClient.DeleteOrderItemsFromOrder(orderItemInfos, _applicationSettings);
        }

        public bool UpdateOrderItem(long orderItemId, int quantity, string partNumber, Brand brand)
        {
            return _eCommerceServiceClient.UpdateOrderItem(orderItemId, quantity, partNumber, _applicationSettings,
                brand);
        }

        public IOperationResult<IOrderInfo> SubmitOrder(long orderId, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            // Credentials depend on both the brand list and the order, so they are fetched on each
            // call rather than stored.
            var credentials = SessionHandler.RetrieveCurrentCredentials(brands,  order);

            return _eCommerceServiceClient.SubmitOrder(credentials, orderId, _applicationSettings, brands);
        }

        public IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo)
        {
            return _eCommerceServiceClient.UpdateOrderItems(orderItemIds, partNo, _applicationSettings);
        }

        public IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity)
        {
            return _eCommerceServiceClient.UpdateOrderItemsTotalQuantity(orderItemIds, quantity, _applicationSettings);
        }

        public IOperationResult<IOrderInfo> ExportCart(IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            // No credentials are fetched here; the order id is read from order.Info, so the order
            // and its Info must be non-null.
            return _eCommerceServiceClient.ExportCart(_applicationSettings, brands, order.Info.OrderId, jaldetiaCustomerAccountInfoExt);
        }

        public IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            var credentials = SessionHandler.RetrieveCurrentCredentials(brands, order);

            return _eCommerceServiceClient.GetOrderInfoForReview(orderId, credentials, _applicationSettings, brands);
        }

        public IList<long> GetItemsInOrder(long orderId, List<Brand> brands)
        {
            return _eCommerceServiceClient.GetToolsInOrder(orderId, _applicationSettings, brands);
        }

        public IList<IRecipientInfo> GetAllRecipients(long orderId, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            var credentials = SessionHandler.RetrieveCurrentCredentials(brands, order);

            // Comparing with true treats null credentials as not internal, so the call falls
            // through to the external lookup, passing null credentials.
            if (credentials?.IsInternalAccount == true)
                return _eCommerceServiceClient.GetAllInternalRecipients(credentials, orderId, _applicationSettings, brands, false);

            return _eCommerceServiceClient.GetAllRecipients(credentials, orderId, _applicationSettings, brands, false);
        }

        public IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            var credentials = SessionHandler.RetrieveCurrentCredentials(brands,  order);

            // The closing false argument is the same constant used by both recipient lookups
            // above.
            return _eCommerceServiceClient.GetShippingAddresses(credentials, recipientInfo, _applicationSettings, brands, false);
        }

        public IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress, List<Brand> brands, Interface.eCommerce.IOrder order)
        {
            var credentials = SessionHandler.RetrieveCurrentCredentials(brands,  order);

            return _eCommerceServiceClient.GetCarrierShippingOptions(credentials, recipientInfo, shippingAddress, _applicationSettings, brands);
        }

        public long AddPartItemToOrder(IOrderItemInfoExtended partItemInfo)
        {
            return _eCommerceServiceClient.AddPartToOrder(partItemInfo, _applicationSettings);
        }

        public long AddMiscItemToOrder(IOrderItemInfoExtended miscItemInfo)
        {
            return _eCommerceServiceClient.AddMiscItemToOrder(miscItemInfo, _applicationSettings);
        }

        public bool AddCatalogItemToOrder(IOrderItemInfoExtended orderItemInfo)
        {
            // Example: brand X with catalog ids [11, 12, 13] gives the map {X: [11, 12, 13]}, all
            // under the item's single brand.
            var objectIds = new Dictionary<Brand, List<long>> { { orderItemInfo.Brand, orderItemInfo.CatalogItemObjectIds } };

            // Returns true only when the result maps as many ids as were sent; for the example
            // that is 3, and a null map compares as not equal, which gives false.
            return _eCommerceServiceClient.AddItemsToOrder(orderItemInfo.Owner.Info.OrderId, _applicationSettings, ItemOriginType.CyberShopTool,
                    productObjectIds: objectIds).ProductObjectIdToOrderItemId?.Count == orderItemInfo.CatalogItemObjectIds.Count;
        }

        public IAddItemsToOrderResult AddItemsToOrder(long orderId, ItemOriginType originType,
            List<IAddItemByIdContext> toolItemIds = null, List<IAddItemByIdContext> miscItemIds = null,
            List<IAddItemByIdContext> sparePartObjectIds = null, List<IAddItemByIdContext> productObjectIds = null, List<IInventoryItemInfo> inventoryItems = null)
        {
            // The optional lists default to null and are passed through unchanged, so callers fill
            // only the item kinds they add.
            return _eCommerceServiceClient.AddItemsToOrder(orderId, _applicationSettings, originType, toolItemIds, miscItemIds, sparePartObjectIds, productObjectIds, inventoryItems);
        }

        public IList<long> GetSparePartsInOrder(long orderId, List<Brand> brands)
        {
            return _eCommerceServiceClient.GetSparePartsInOrder(orderId, _applicationSettings, brands);
        }

        public IList<long> GetMiscItemsInOrder(long orderId, List<Brand> brands)
        {
            return _eCommerceServiceClient.GetMiscItemsInOrder(orderId, _applicationSettings, brands);
        }

        public bool UpdateOrderRecipientDetails(Interface.eCommerce.IOrder order, IRecipientInfoBase recipientInfo,
            IShippingAddress shippingAddress, ICarrierInfo carrierInfo)
        {
            // Example: brands [Unspecified, X] contain Unspecified, so credentials are null and no
            // session lookup happens; with brands [X] they are retrieved.
            var credentials=  order.Info.Brands.Contains(Brand.Unspecified) ? null : SessionHandler.RetrieveCurrentCredentials(order.Info.Brands, order);

            return _eCommerceServiceClient.UpdateOrderRecipientDetails(order.Info.OrderId,
                    credentials,
                    recipientInfo, shippingAddress, carrierInfo, _applicationSettings, order.Info.Brands);
        }
    }
}
