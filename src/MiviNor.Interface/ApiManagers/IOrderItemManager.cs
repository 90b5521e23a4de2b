/*
 * Manages the items of an order and the steps before submitting it. Items of several kinds are
 * added, deleted and updated by quantity or part number. Recipients, shipping addresses and
 * carrier options are then looked up and stored. Many calls take the order id together with a list
 * of brands and the IOrder itself. Order-level results are wrapped in
 * IOperationResult<IOrderInfo>.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using Enumerations.Enum;
    using Enumerations.Shop;
    using DataContractsInterface;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.InventoryServices;
    using eCommerce;
    using PurchasingAccount;

    public interface IOrderItemManager
    {
        long AddOrderItemToOrder(IOrderItemInfoExtended orderItemInfoExtended);
        bool DeleteOrderItemFromOrder(IOrderItemInfoExtended orderItemInfo);
        List<IDeleteOperationResult> DeleteOrderItemsFromOrder(List<IOrderItemInfoExtended> orderItemInfos);
        /// <summary>
        /// Updates one item's quantity and part order number for the given brand.
        /// </summary>
        bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, Brand brand);
        IList<IRecipientInfo> GetAllRecipients(long orderId, List<Brand> brands, IOrder order);
        /// <summary>
        /// Shipping addresses are looked up for a recipient returned by GetAllRecipients.
        /// </summary>
        IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo, List<Brand> brands, IOrder order);
        IOperationResult<IOrderInfo> SubmitOrder(long orderId, List<Brand> brands, IOrder order);
        IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo);
        IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity);
        /// <summary>
        /// Stores the recipient, shipping address and carrier on the order, taking the address and
        /// carrier types that the lookup methods return.
        /// </summary>
        bool UpdateOrderRecipientDetails(IOrder order, IRecipientInfoBase recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo);
        IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId, List<Brand> brands, IOrder order);
        IList<long> GetItemsInOrder(long orderId, List<Brand> brands);
        /// <summary>
        /// Carrier options need both a recipient and a shipping address, so both lookups come
        /// first.
        /// </summary>
        IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress,
            List<Brand> brands, IOrder order);
        long AddPartItemToOrder(IOrderItemInfoExtended partItemInfo);
        IList<long> GetSparePartsInOrder(long orderId, List<Brand> brands);
        long AddMiscItemToOrder(IOrderItemInfoExtended orderItemInfo);
        /// <summary>
        /// Unlike the other add methods, this returns a bool instead of an id.
        /// </summary>
        bool AddCatalogItemToOrder(IOrderItemInfoExtended orderItemInfo);
        /// <summary>
        /// Every item list is optional and defaults to null, so callers pass only the kinds they
        /// add. One IAddItemsToOrderResult covers the whole batch.
        /// </summary>
        IAddItemsToOrderResult AddItemsToOrder(
            long orderId,
            ItemOriginType originType,
            List<IAddItemByIdContext> toolItemIds = null,
            List<IAddItemByIdContext> miscItemIds = null,
            List<IAddItemByIdContext> sparePartObjectIds = null,
            List<IAddItemByIdContext> productObjectIds = null,
            List<IInventoryItemInfo> inventoryItems = null);
        IList<long> GetMiscItemsInOrder(long orderId, List<Brand> brands);
        /// <summary>
        /// Takes a customer account info object in addition to the brands and order.
        /// </summary>
        IOperationResult<IOrderInfo> ExportCart(IJaldetiaCustomerAccountInfoExt jaldetiaCustomerAccountInfoExt, List<Brand> brands, IOrder order);
    }
}
