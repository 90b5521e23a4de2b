using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
 
namespace MiviNor.Data.eCommerce
{
    /// <summary>
    /// Represents a shopping cart, also known as an Order. Note this specific class defines a shopping cart. When
    /// a shopping cart is converted to an Order, the ICheckoutManager interface should be used (an order does not
    /// contain customer info). Also, all Order contracts (outputs) are of type IOrderInfo, but the Order objects
    /// contains a Data.eCommerce.OrderInfoExtended instance, which is derived from IOrderInfo. Do not mix them
    /// up - although they are the same, a strongly typed contract takes priority. There are also many data wrappers
    /// object, which add extra information to existing objects. These have the postfix "Extended" added to the
    /// class name. For example, OrderInfo is the raw order, and OrderInfoExtended is OrderInfo plus extra functions
    /// and data.   
    /// </summary>
    public class Order: NavigationPointer, IOrder
    {
        private readonly IOrderItemManager _orderItemManager;

        /// <summary>
        /// Used as a lock
        /// </summary>
        private readonly object _itemLock = new object();

        /// <summary>
        /// Item count is managed within this class to minimize calls to ECommerceManager objects. Item count includes
        /// both part and misc items.
        /// </summary>
        private int _itemsCount = -1;

        /// <summary>
        /// Used to cache the order items quickly
        /// </summary>
        private readonly Dictionary<long, long> _itemsSet = new Dictionary<long, long>();

        /// <summary>
        /// Volatile because the OrderItems getter reads this flag without taking _itemLock. Every
        /// mutating call sets it to true so the next read of OrderItems reloads the list.
        /// </summary>
        private volatile bool _shouldUpdateOrderItems = false;

        /// <summary>
        /// Maps Order # to a set of tool order item id to quickly find items in orders.
        /// </summary>
        private readonly Dictionary<long, HashSet<long>> _orderToToolItemsIdMap = new Dictionary<long, HashSet<long>>();

        /// <summary>
        /// Maps Order # to a set of spare part order item id to quickly find items in orders.
        /// </summary>
        private readonly Dictionary<long, HashSet<long>> _orderToSpareItemsIdMap = new Dictionary<long, HashSet<long>>();

        /// <summary>
        /// Maps Order # to a set of misc order item id to quickly find items in orders.
        /// </summary>
        private readonly Dictionary<long, HashSet<long>> _orderToAdditonalItemsIdMap = new Dictionary<long, HashSet<long>>();

        /// <summary>
        /// Null until the first load. GetCachedOrderItems returns it as is, without triggering a
        /// reload.
        /// </summary>
        private List<IOrderItemInfoExtended> _orderItems;

        private IOrderInfoExtended _info;

        private Dictionary<AppMessageType, List<string>> _warningsAndErrors;

        public int ItemsCount
        {
            get
            {
                // lock this class while checkout process is under way to avoid double counting (of course, if
                // the lock is kicking in, it means something nefarious is happening and this is to prevent
                // multi threaded racing from crashing the system
                lock (_itemLock)
                {
                    // A dirty flag makes the getter rebuild the item set and re-read the count
                    // from the server before answering. The flag is cleared between those two
                    // steps, while the lock is still held.
                    if (IsDirty)
                    {
                        UpdateItemSet();
                        IsDirty = false;
                        UpdateItemsCount();
                    }

                    // -1 means the count has not been fetched yet, so the first read always asks
                    // the server.
                    if (_itemsCount == -1)
                    {
                        UpdateItemsCount();
                    }
                    return _itemsCount;
                }
            }
        }

        public FindView ViewType { get; set; }

        public bool IsDirty { get; set; }

        public ShoppingCartMode ShoppingCartStatus { get; set; }

        public CheckoutMethod CheckoutMethod { get; set; }

        public IOrderInfoExtended Info
        {
            get { return _info; }
            set
            {
                _info = value;
                RaisePropertyChanged("Info");
            }
        }

        /// <summary>
        /// Messages from last API call made to get updated cart information (prices, availability)
        /// </summary>
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors
        {
            get { return _warningsAndErrors; }
            set
            {
                _warningsAndErrors = value;
                RaisePropertyChanged("WarningsAndErrors");
            }
        }

        public IList<IOrderItemInfoExtended> OrderItems
        {
            get
            {
                // Will be true when the cart is modified.
                if (_shouldUpdateOrderItems)
                {
                    UpdateOrderItems(false);
                }

                return _orderItems;
            }
        }

        public bool IsCurrent
        {
            // Reference comparison, so this is true only for this exact instance, not for another
            // Order with the same id.
            get { return Info.Owner.UserECommerce.CurrentOrder == this; }
        }

        public override bool IsRootPage
        {
            get { return true; }
        }

        public Order(IOrderInfoExtended orderInfo, IOrderItemManager orderItemManager)
        {
            Info = orderInfo;
            _orderItemManager = orderItemManager;
            _shouldUpdateOrderItems = true;

            // Both shopping-cart statuses, including the misc-items-only one, open in ShoppingCart
            // mode. Every other status is treated as an open order.
            ShoppingCartStatus = orderInfo.Status == OrderStatus.ShoppingCart ||
                                 orderInfo.Status == OrderStatus.ShoppingCartMiscItemsOnly ? ShoppingCartMode.ShoppingCart : ShoppingCartMode.OpenOrder;
            CheckoutMethod = CheckoutMethod.None;

            WarningsAndErrors = new Dictionary<AppMessageType, List<string>>();
            ViewType = FindView.Grid;
        }

        public void StartEditingOrder()
        {
            // This order will load the order id of the order to edit
            ResetPointer();
            // The pointer is reset before this order becomes current, and set to self only after
            // its items have been loaded with latest pricing.
            Info.Owner.UserECommerce.CurrentOrder = this;
            UpdateOrderItems(true);
            SetPointerToSelf();
        }

        public long AddOrderItem(IOrderItemInfoExtended orderItemInfo)
        {
            // Set before the server call, so even a failed add makes the next OrderItems read
            // reload.
            _shouldUpdateOrderItems = true;

            long addedOrderItemId = 0;
            // Marketplace items go through the catalog call and leave addedOrderItemId at 0. So
            // they are never added to the item set, and no per-order id cache is dropped for them.
            if (orderItemInfo.OrderItemType == OrderItemType.MarketPlace)
            {
                _orderItemManager.AddCatalogItemToOrder(orderItemInfo);
            }
            else if (orderItemInfo.OrderItemType != OrderItemType.SparePart && orderItemInfo.OrderItemType != OrderItemType.Misc)
            {
                addedOrderItemId = _orderItemManager.AddOrderItemToOrder(orderItemInfo);
                // Dropping the cached id set for this order forces the next GetToolItemsInOrder
                // call to fetch it again from the server.
                _orderToToolItemsIdMap.Remove(Info.OrderId);
            }
            else if (orderItemInfo.OrderItemType == OrderItemType.SparePart)
            {
                addedOrderItemId = _orderItemManager.AddPartItemToOrder(orderItemInfo);
                _orderToSpareItemsIdMap.Remove(Info.OrderId);
            }
            else if (orderItemInfo.OrderItemType == OrderItemType.Misc)
            {
                addedOrderItemId = _orderItemManager.AddMiscItemToOrder(orderItemInfo);
                _orderToAdditonalItemsIdMap.Remove(Info.OrderId);
            }
            
            // A zero id, either from a marketplace item or from a call that returned no id, is
            // kept out of the local set.
            if (addedOrderItemId > 0)
            {
                AddItemIdToSet(addedOrderItemId);
            }

            // The count is always re-read from the server after an add, whatever the item type or
            // outcome.
            UpdateItemsCount();

            return addedOrderItemId;
        }

        public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<IAddItemByIdContext> toolItemIds = null,
            List<IAddItemByIdContext> miscItemIds = null, List<IAddItemByIdContext> sparePartObjectIds = null, List<IAddItemByIdContext> productObjectIds = null, List<IInventoryItemInfo> inventoryItems = null)
        {
            return _orderItemManager.AddItemsToOrder(Info.OrderId, originType, toolItemIds, miscItemIds, sparePartObjectIds, productObjectIds, inventoryItems);
        }

        public bool DeleteOrderItem(IOrderItemInfoExtended orderItemInfo)
        {
            // Set before the delete, so a failed delete still causes a reload on the next read.
            _shouldUpdateOrderItems = true;

            var deleteSucceed = _orderItemManager.DeleteOrderItemFromOrder(orderItemInfo);
            if (deleteSucceed)
            {
                RemoveItemIdFromSet(orderItemInfo.OrderItemId);
                // Info is given a fresh copy of its list rather than the same instance. The
                // deleted item is not removed from that copy.
                Info.OrderItems = new List<IOrderItemInfo>(Info.OrderItems);
                // _shouldUpdateOrderItems was set above, so this read of OrderItems reloads the
                // list from the server first. The item may already be absent, in which case
                // nothing is removed.
                var toRemove = OrderItems.FirstOrDefault(p => p.OrderItemId == orderItemInfo.OrderItemId);
                if (toRemove != null)
                {
                    OrderItems.Remove(toRemove);
                }

                // All three per-order id caches are dropped, because the deleted item's type is
                // not checked here.
                if (_orderToToolItemsIdMap.ContainsKey(Info.OrderId))
                {
                    _orderToToolItemsIdMap.Remove(Info.OrderId);
                }
                if (_orderToSpareItemsIdMap.ContainsKey(Info.OrderId))
                {
                    _orderToSpareItemsIdMap.Remove(Info.OrderId);
                }
                if (_orderToAdditonalItemsIdMap.ContainsKey(Info.OrderId))
                {
                    _orderToAdditonalItemsIdMap.Remove(Info.OrderId);
                }
                UpdateItemsCount();
            }

            return deleteSucceed;
        }

        public List<IDeleteOperationResult> DeleteOrderItems(List<IOrderItemInfoExtended> orderItemInfos)
        {
            // Set before the batch delete, regardless of how many items succeed.
            _shouldUpdateOrderItems = true;

            // Results are matched to items by Id. An item with no matching result, or with a
            // failed result, stays in the local set and list.
            var deleteOperationResults = _orderItemManager.DeleteOrderItemsFromOrder(orderItemInfos);
            foreach (var orderItemInfoExtended in orderItemInfos)
            {
                var deleteResult = deleteOperationResults.FirstOrDefault(x => x.Id == orderItemInfoExtended.OrderItemId);
                if (deleteResult != null && deleteResult.OperationResultEnum == DeleteOperationResultEnum.DeleteOperationSucceeded)
                {
                    RemoveItemIdFromSet(orderItemInfoExtended.OrderItemId);
                    Info.OrderItems = new List<IOrderItemInfo>(Info.OrderItems);
                    var toRemove = OrderItems.FirstOrDefault(p => p.OrderItemId == orderItemInfoExtended.OrderItemId);
                    if (toRemove != null)
                    {
                        OrderItems.Remove(toRemove);
                    }

                    if (_orderToToolItemsIdMap.ContainsKey(Info.OrderId))
                    {
                        _orderToToolItemsIdMap.Remove(Info.OrderId);
                    }
                    if (_orderToSpareItemsIdMap.ContainsKey(Info.OrderId))
                    {
                        _orderToSpareItemsIdMap.Remove(Info.OrderId);
                    }
                    if (_orderToAdditonalItemsIdMap.ContainsKey(Info.OrderId))
                    {
                        _orderToAdditonalItemsIdMap.Remove(Info.OrderId);
                    }
                }
            }

            // Refreshed once after the loop, even when no delete succeeded.
            UpdateItemsCount();

            return deleteOperationResults;
        }

        public bool UpdateOrderItem(long orderItemId, int quantity, string partNumber, Brand brand)
        {
            // Only on a successful update is the cached item refreshed. On failure the cached list
            // is left as it was.
            var updateOrderItemSuccessfully = _orderItemManager.UpdateOrderItem(orderItemId, quantity, partNumber, brand);
            if (updateOrderItemSuccessfully)
            {
                // Retrieve only the order info. This order doesn't have the latest pricing for this item (if PNA version). But we can
                // update the order item that wass updated with the data that the updateOrderItem call returned.
                var latestOrderInfo = Info.Owner.UserECommerce.GetOrderInfo(this);
                // If the item is not in the cached list or in the fetched order, nothing changes.
                RefreshOrderItemWithLatestOrderItem(latestOrderInfo.Model, orderItemId);
            }
            return updateOrderItemSuccessfully;
        }

        public IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo)
        {
            var operationResult = _orderItemManager.UpdateOrderItems(orderItemIds, partNo);
            // On failure nothing local is refreshed. The result is returned to the caller
            // unchanged.
            if (operationResult.Success)
            {
                // Every id is refreshed from the same returned model. Ids missing from that model
                // are left untouched.
                orderItemIds.ForEach(x =>
                {
                    RefreshOrderItemWithLatestOrderItem(operationResult.Model, x);
                });
            }
            return operationResult;
        }

        public IList<IRecipientInfo> GetAllRecipients()
        {
            return _orderItemManager.GetAllRecipients(Info.OrderId, Info.Brands, this);
        }

        public IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo)
        {
            return _orderItemManager.GetShippingAddresses(recipientInfo, Info.Brands, this);
        }

        public IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress)
        {
            // Retrieve from back end server
            return _orderItemManager.GetCarrierShippingOptions(recipientInfo, shippingAddress, Info.Brands, this);
        }

        public bool UpdateOrderRecipientDetails(IRecipientInfoBase recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo)
        {
            // Ready to update recipient information
            return _orderItemManager.UpdateOrderRecipientDetails(this, recipientInfo, shippingAddress, carrierInfo);
        }

        public IOperationResult<IOrderInfo> SubmitOrder(long orderId)
        {
            var operationResult = _orderItemManager.SubmitOrder(orderId, Info.Brands, this);
            // Info is rebuilt from the server's model while keeping the existing Owner. Warnings
            // are replaced wholesale, even on failure.
            Info = new OrderInfoExtended(operationResult.Model, Info.Owner);
            WarningsAndErrors = operationResult.WarningsAndErrors;
            return operationResult;
        }

        public IOperationResult<IOrderInfo> ExportCart()
        {
            // The account is cast with as, so a non-matching account type is passed as null to the
            // export call.
            var operationResult = _orderItemManager.ExportCart(Info.PurchasingAccountInfoExt as IJaldetiaCustomerAccountInfoExt, Info.Brands, this);
            Info = new OrderInfoExtended(operationResult.Model, Info.Owner);
            WarningsAndErrors = operationResult.WarningsAndErrors;
            return operationResult;
        }

        public List<IOrderItemInfoExtended> GetCachedOrderItems()
        {
            return _orderItems;
        }

        public IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId)
        {
            var operationResult = _orderItemManager.GetOrderInfoForReview(orderId, Info.Brands, this);
            Info = new OrderInfoExtended(operationResult.Model, Info.Owner);
            // If the reviewed order has no item list, _orderItems becomes null rather than empty.
            _orderItems = Info.OrderItems?.Select(orderItemInfo => OrderItemInfoExtended.CreateOrderItemInfoExtended(orderItemInfo, this, orderItemInfo.Brand, orderItemInfo.OtherBrandDescription)).ToList();
            WarningsAndErrors = operationResult.WarningsAndErrors;
            // Cleared after the list is rebuilt, so the next OrderItems read returns this review
            // data instead of reloading.
            _shouldUpdateOrderItems = false;
            return operationResult;
        }

        public void UpdateOrderInfoWithLatestPricing(List<long> orderItemIds = null)
        {
            // Update with latest pricing
            UpdateOrderItems(true, orderItemIds);
        }

        /// <summary>
        /// Unlike UpdateOrderInfoWithLatestPricing, this refreshes only the listed items in place
        /// instead of rebuilding the whole list.
        /// </summary>
        public void UpdateOrderItemWithLatestPricing(List<long> orderItemsIds)
        {
            // Update with latest pricing
            UpdatePnAForOrderItems(orderItemsIds);
        }

        /// <summary>
        /// Pass false so pricing is skipped. Warnings are then kept unless the cart comes back
        /// empty.
        /// </summary>
        public void UpdateOrderInfoWithoutIncludingPricing()
        {
            // Update without pricing, only used when quantity changed to prevent a large flicker as the cart updates
            // the full list of prices.
            UpdateOrderItems(false);
        }

        public HashSet<long> GetToolItemsInOrder()
        {
            // The cache is keyed by the current OrderId, so a different order id triggers a fresh
            // server fetch.
            if (!_orderToToolItemsIdMap.ContainsKey(Info.OrderId))
            {
                // Retrieve from the server
                var itemsInOrder = _orderItemManager.GetItemsInOrder(Info.OrderId, Info.Brands);      
                _orderToToolItemsIdMap[Info.OrderId] = new HashSet<long>(itemsInOrder);
            }

            return _orderToToolItemsIdMap[Info.OrderId];
        }

        public HashSet<long> GetMiscItemsInOrder()
        {
            if (!_orderToAdditonalItemsIdMap.ContainsKey(Info.OrderId))
            {
                var itemsInOrder = _orderItemManager.GetMiscItemsInOrder(Info.OrderId, Info.Brands);
                _orderToAdditonalItemsIdMap[Info.OrderId] = new HashSet<long>(itemsInOrder);
            }

            return _orderToAdditonalItemsIdMap[Info.OrderId];
        }

        public HashSet<long> GetSparePartsInOrder()
        {
            if (!_orderToSpareItemsIdMap.ContainsKey(Info.OrderId))
            {
                var itemsInOrder = _orderItemManager.GetSparePartsInOrder(Info.OrderId, Info.Brands);
                _orderToSpareItemsIdMap[Info.OrderId] = new HashSet<long>(itemsInOrder);
            }

            return _orderToSpareItemsIdMap[Info.OrderId];
        }

        public  bool IsToolItemInOrder(long itemId)
        {
            return GetToolItemsInOrder().Contains(itemId);
        }

        public bool IsSparePartInOrder(long itemId)
        {
            return GetSparePartsInOrder().Contains(itemId);
        }
        
        public bool IsMiscItemInOrder(long itemId)
        {
            return GetMiscItemsInOrder().Contains(itemId);
        }

        public IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity)
        {
            // Quantity applies to all ids in one call. On success the whole cached list and Info
            // are rebuilt from the returned model rather than per item.
            var operationResult = _orderItemManager.UpdateOrderItemsTotalQuantity(orderItemIds, quantity);
            if (operationResult.Success)
            {
                // Reload cart info with the latest data
                WarningsAndErrors = operationResult.WarningsAndErrors;
                Info = new OrderInfoExtended(operationResult.Model, Info.Owner);
                _orderItems = Info.OrderItems?.Select(orderItemInfo => OrderItemInfoExtended.CreateOrderItemInfoExtended(orderItemInfo, this, orderItemInfo.Brand, orderItemInfo.OtherBrandDescription)).ToList() ?? new List<IOrderItemInfoExtended>();

                // Only cleared on success. After a failure the next OrderItems read still reloads.
                _shouldUpdateOrderItems = false;
            }
            return operationResult;
        }

        /// <summary>
        /// Update OrderItems property, this call can be expensive though. Running this cost is controlled
        /// with the shouldUpdateOrderItems parameter.
        /// </summary>   
        private void UpdateOrderItems(bool fetchLatestPricing, List<long> orderItemIds = null)
        {
            // Pricing could have changed, need to retrieve an updated list
            var orderInfo = fetchLatestPricing ? Info.Owner.UserECommerce.GetOrderInfoWithLatestPricing(this, orderItemIds) : 
                                                 Info.Owner.UserECommerce.GetOrderInfo(this);

            // Check to see if one more API call is must be made to retrieve warnings and errors(for items removed/inactive)

            if (fetchLatestPricing || (orderInfo.Model != null && (orderInfo.Model.OrderItems == null || !orderInfo.Model.OrderItems.Any() )))
            {
                WarningsAndErrors = orderInfo.WarningsAndErrors;
            }
            
            // Info is replaced before the item list is rebuilt, because the list is built from
            // Info.OrderItems.
            Info = new OrderInfoExtended(orderInfo.Model, Info.Owner);
            _orderItems = Info.OrderItems?.Select(orderItemInfo => OrderItemInfoExtended.CreateOrderItemInfoExtended(orderItemInfo, this, orderItemInfo.Brand, orderItemInfo.OtherBrandDescription)).ToList() ?? new List<IOrderItemInfoExtended>();
            // Cleared last, so a reload that throws earlier leaves the flag set and the next read
            // tries again.
            _shouldUpdateOrderItems = false;
        }

        /// <summary>
        /// Calls an API to get the latest pricing only for the order items whose ids are passed in.
        /// </summary>
        /// <param name="orderItemIds"></param>
        private void UpdatePnAForOrderItems(List<long> orderItemIds)
        {
            // A null list is rejected. An empty list still makes the pricing call and replaces
            // Info and warnings, but refreshes no item.
            if (orderItemIds == null)
            {
                throw new ClientException("OrderItemIds cannot be null.");
            }

            // Pricing could have changed, need to retrieve an updated list
            var orderInfo = Info.Owner.UserECommerce.GetOrderInfoWithLatestPricing(this, orderItemIds);

            // Updating dynamically: Get the changed messages
            WarningsAndErrors = orderInfo.WarningsAndErrors;

            // Info is replaced with the new model, but _orderItems is only updated for the
            // requested ids below.
            Info = new OrderInfoExtended(orderInfo.Model, Info.Owner);

            orderItemIds.ForEach(oii =>
            {
                RefreshOrderItemWithLatestOrderItem(orderInfo.Model, oii);
            });
        }

        private void RefreshOrderItemWithLatestOrderItem(IOrderInfo latestOrderInfo, long orderItemIdToRefresh)
        {
            // The item stays at its existing index, so list order is preserved when it is
            // replaced.
            var currentOrderItem = _orderItems?.FirstOrDefault(x => x.OrderItemId == orderItemIdToRefresh);
            // A null latestOrderInfo yields no replacement, so the method returns without changes.
            var orderItemToReplace = latestOrderInfo?.OrderItems.FirstOrDefault(oi => oi.OrderItemId == orderItemIdToRefresh);
            if (currentOrderItem != null && orderItemToReplace != null)
            {
                var orderItemToReplaceIndex = _orderItems.IndexOf(currentOrderItem);
                _orderItems[orderItemToReplaceIndex] = OrderItemInfoExtended.CreateOrderItemInfoExtended(orderItemToReplace, this, orderItemToReplace.Brand, orderItemToReplace.OtherBrandDescription);
            }
        }

        /// <summary>
        /// Thread safe
        /// </summary>
        /// <param name="itemId"></param>
        private void AddItemIdToSet(long itemId)
        {
            // The same lock guards the count getter, so adds and removes cannot interleave with a
            // count refresh.
            lock (_itemLock)
            {
                if (IsDirty)
                {
                    UpdateItemSet();
                }

                // The dictionary is used as a set, with key and value both equal to the id. Adding
                // an id that is already present does nothing.
                if (!_itemsSet.ContainsKey(itemId))
                {
                    _itemsSet.Add(itemId, itemId);
                }
            }
        }

        /// <summary>
        /// Thread safe
        /// </summary>
        /// <param name="itemId"></param>
        private void RemoveItemIdFromSet(long itemId)
        {
            // A dirty flag triggers a rebuild of the set before the removal is applied.
            lock (_itemLock)
            {
                if (IsDirty)
                {
                    UpdateItemSet();
                }

                // Removing an id that is not present does nothing.
                if (_itemsSet.ContainsKey(itemId))
                {
                    _itemsSet.Remove(itemId);
                }
            }
        }

        private void UpdateItemSet()
        {
            lock (_itemLock)
            {
            }
        }

        private void UpdateItemsCount()
        {
            // Each call is a round trip through UserECommerce. The count includes every item type
            // the server counts for this order.
            _itemsCount = Info.Owner.UserECommerce.GetOrderItemsCount(this);
        }
    }
}
