/*
 * Serves as one user's entry point to cart and order operations, forwarding most calls to an
 * IOrderManager along with the stored user. It keeps a cached order collection that is fetched on
 * the first read of Orders and reloaded when RefreshOrders has flagged it, after AddOrder, and
 * after a successful quote request. It also tracks the order being edited and drives the inherited
 * navigation pointer and history.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MiviNor.Data.eCommerce
{
    public class UserECommerce : NavigationPointer, IUserECommerce
    {
        #region Private fields
        private readonly IOrderManager _orderManager;
        private IOrderCollection _orders;
        private IOrder _currentOrder;
        /// <summary>
        /// Set by RefreshOrders and cleared by the Orders getter once it has reloaded.
        /// </summary>
        private bool _refreshOrders;
        private readonly IUser _user;
        #endregion

        #region c'tor
        public UserECommerce(IUser user, IOrderManager orderManager)
        {
            _user = user;
            _orderManager = orderManager;
            CurrentNavigationHistory = new NavigationHistory();
        }
        #endregion

        public override bool IsRootPage => true;

        #region Properties

        public IOrderCollection Orders
        {
            get
            {
                // Loads lazily: the manager is queried only when nothing is cached yet or a
                // refresh was requested, so repeated reads reuse the same collection.
                if (_orders == null || _refreshOrders)
                {
                    UpdateOrders();
                    _refreshOrders = false;
                }

                return _orders;
            }
            private set => _orders = value;
        }

        public IOrder CurrentOrder
        {
            get => _currentOrder;
            // Assigning the same instance does nothing; the value is passed to the manager on
            // every orders reload.
            set
            {
                if (_currentOrder == value)
                {
                    return;
                }
                _currentOrder = value;
            }
        }
        #endregion

        #region Public methods

        public IOrder AddOrder(IOrderInfoExtended orderInfo)
        {
            var newOrder = _orderManager.AddOrder(_user, orderInfo);

            // Returns null without touching the cache when the manager did not create the order.
            if (newOrder == null)
            {
                return null;
            }

            // Reloads so the result is the instance held in Orders, not the one the manager
            // returned; SingleOrDefault yields null if the id is missing and throws if it appears
            // twice.
            UpdateOrders();

            return
                Orders.SingleOrDefault(
                    order => order.Info.OrderId == newOrder.Info.OrderId);
        }

        public void RefreshOrders()
        {
            // Only marks the cache stale; the reload happens on the next read of Orders.
            _refreshOrders = true;
        }

        public void UpdateOrder(IOrder addedOrder, IOrderInfoExtended newOrderInfoExtended, bool refreshOrderInfo = false)
        {
            _orderManager.UpdateOrderForUser(addedOrder, newOrderInfoExtended);

            // When asked, fetches fresh info and replaces the Info of the matching cached entry
            // while keeping its Owner; a failed or empty result leaves the cache as it was. This
            // reads the _orders field directly, so it does not trigger a lazy load.
            if (refreshOrderInfo)
            {
                var orderInfo = GetOrderInfo(addedOrder);
                if (orderInfo.Success && orderInfo.Model != null)
                {
                    var order = _orders.FirstOrDefault(o => o.Info.OrderId == addedOrder.Info.OrderId);
                    if (order != null)
                    {
                        order.Info = new OrderInfoExtended(orderInfo.Model, order.Info.Owner);
                    }
                }
            }
        }

        /// <summary>
        /// Delete, copy, merge and split calls leave the cached collection unchanged; call
        /// RefreshOrders afterwards for Orders to reflect them.
        /// </summary>
        public void DeleteOrder(IOrderInfo order)
        {
            _orderManager.DeleteOrder(order);
        }

        public List<IDeleteOrderResult> DeleteMultipleOrders(List<IOrderInfo> orderList)
        {
            return _orderManager.DeleteMultipleOrders(orderList);
        }

        public long CopyOrder(long orderId)
        {
            return _orderManager.CopyOrder(orderId);
        }

        public void StartEditingOrders()
        {
            ResetPointer();

            // Reading Orders here may trigger a load before the collection is pushed as a history
            // page.
            CurrentNavigationHistory.AddHistoryPage(Orders);
        }

        public void StartEditingOrder(IOrder order)
        {
            ResetPointer();

            // CurrentOrder is set before the page is pushed, so the order is already current when
            // it enters the history.
            CurrentOrder = order;

            CurrentNavigationHistory.AddHistoryPage(order);
        }

        public void ShowCartManagement()
        {
            ResetPointer();

            Pointer = this;
        }

        public IOperationResult<IOrderInfo> GetOrderInfo(IOrder order)
        {
            return _orderManager.GetUserOrderInfo(order);
        }

        public int GetOrderItemsCount(IOrder order)
        {
            return _orderManager.GetOrderItemsCount(order);
        }

        public IOperationResult<IOrderInfo> GetOrderInfoWithLatestPricing(IOrder order, List<long> orderItemIds = null)
        {
            // Requests pricing data only; a null orderItemIds is passed through to the manager
            // unchanged.
            return _orderManager.GetUserOrderInfo(order, new List<OrderInfoRequests> { OrderInfoRequests.Pricing }, orderItemIds);
        }

        public IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(IOrder order)
        {
            return _orderManager.GetOrderPriceAndAvailabilityInformation(order);
        }

        public IList<long> GetToolsInOrder(IOrder currentOrder)
        {
            return _orderManager.GetToolsInOrder(currentOrder);
        }

        public Stream ExportOrder(List<long> orderIds, string filePath)
        {
            return _orderManager.ExportOrder(orderIds, filePath);
        }


        public IOperationResult<IOrderInfo> RequestQuoteForOrder(IOrder order, string email, List<Brand> brands)
        {
            IOperationResult<IOrderInfo> requestQuoteResult = _orderManager.RequestQuote(order, email, brands);
            // Orders are reloaded only on success, so a failed request leaves the cache unchanged.
            if (requestQuoteResult.Success)
            {
                UpdateOrders();
            }
            return requestQuoteResult;
        }

        public bool SendQuoteFileForOrder(IOrder order, string email, List<Brand> brands)
        {
            return _orderManager.SendQuoteFile(order, email, brands);
        }

        public List<ISendOrderResult> SendOrders(ISendOrderRequest request)
        {
            return _orderManager.SendOrders(request);
        }

        public long MergeOrders(List<IOrderInfoExtended> ordersToBeMerged, bool deleteOriginalCarts = false)
        {
            // Only the order ids of the extended infos are sent to the manager.
            return _orderManager.MergeOrders(ordersToBeMerged.Select(o => o.OrderId).ToList(), deleteOriginalCarts);
        }

        public List<long> SplitOrders(List<long> orderIds, bool deleteSourceCarts)
        {
            return _orderManager.SplitOrders(orderIds, deleteSourceCarts);
        }
        #endregion

        #region Private methods

        private void UpdateOrders()
        {
            Orders = _orderManager.GetCurrentUserOrders(_user, CurrentOrder);
        }
        #endregion
    }
}
