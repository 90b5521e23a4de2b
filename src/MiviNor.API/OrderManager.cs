/*
 * Exposes order operations by forwarding each one to an e-commerce service client wrapper, and
 * passes the application settings into every service call. The constructor builds one order item
 * manager from the same client and settings. That manager is handed to every order object built
 * from service data. Several methods also send credentials. These come from SessionHandler for the
 * relevant brands, but null is sent when Brand.None is among those brands. Most methods return
 * whatever the wrapper returns, unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using System.Linq;

namespace MiviNor.API
{
    public class OrderManager : IOrderManager
    {
        private readonly IECommerceServiceClientWrapper _eCommerceServiceClient;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IOrderItemManager _orderItemManager;
        
        public OrderManager(IECommerceServiceClientWrapper eCommerceClient, IApplicationSettings applicationSettings)
        {
            _eCommerceServiceClient = eCommerceClient;
            _applicationSettings = applicationSettings;
            // Created once per manager and shared by every OrderExt and Order that this class
            // builds, so item operations on those orders use the same client and settings.
            _orderItemManager = OrderItemManager.CreateOrderItemManager(eCommerceClient, applicationSettings);
        }

        public static IOrderManager CreateOrderManager(IECommerceServiceClientWrapper eCommerceClient, IApplicationSettings applicationSettings)
        {
            return new OrderManager(eCommerceClient, applicationSettings);
        }

        #region IOrderManager Members
        /// <summary>
        /// Queries the service for the current user's previous orders
        /// </summary>
        /// <returns>Collection of Orders</returns>
        public IOrderCollection GetCurrentUserOrders(IUser user, IOrder currentOrder)
        {
            // Each order info from the service is wrapped in an OrderExt. The collection is built
            // over a read-only view of that list.
            IOrderCollection orderCol = new OrderCollection(
                _eCommerceServiceClient.GetCurrentUserOrders(user, _applicationSettings)
                    .Select(orderInfo => (IOrder)new OrderExt(orderInfo, _orderItemManager))
                    .ToList()
                    .AsReadOnly());

            long? currentOrderId = null;
            if(currentOrder != null)
            {
                currentOrderId = currentOrder.Info.OrderId;
                // SingleOrDefault gives null when no fetched order has the current id and throws
                // if more than one does.
                IOrder updateableOrder = orderCol.SingleOrDefault(order => order.Info.OrderId == currentOrderId);

                // Only an OrderExt can be refreshed. Its info is updated from the fetched copy,
                // and the caller's own object then takes that copy's slot, so references held
                // elsewhere stay in the result. Example: the service returns orders 5, 7 and 9 and
                // the current order is 7; slot 1 then holds the caller's object with the service's
                // data.
                if (currentOrder is OrderExt && updateableOrder != null)
                {
                    ((OrderExt)currentOrder).UpdateInfo(this, updateableOrder.Info);
                    orderCol[orderCol.IndexOf(updateableOrder)] = currentOrder;
                }
            }

            return orderCol;
        }

        public IOrder AddOrder(IUser user, IOrderInfoExtended orderInfo)
        {
            // The order is created first, then read back by the id returned here, using the brands
            // from the supplied info and no credentials or requests.
            var orderId = this._eCommerceServiceClient.AddOrderToUser(orderInfo.PurchaseOrderNo, orderInfo.Description, orderInfo.CustomerContact, this._applicationSettings);
            
            var getOrderInfoRes = this._eCommerceServiceClient.GetUserOrderInfo(
                orderId,
                this._applicationSettings,
                orderInfo.Brands,
                null,
                null);

            // The caller gets null when the read-back fails or has no model, even though the order
            // was already created above.
            if (getOrderInfoRes.Success && getOrderInfoRes.Model != null)
            {
                // A plain Order is returned here rather than an OrderExt, with its info extended
                // with the given user.
                return new Order(
                    new OrderInfoExtended(getOrderInfoRes.Model, user),
                    this._orderItemManager);
            }

            return null;
        }

        public void UpdateOrderForUser(IOrder order, IOrderInfo orderInfo)
        {
            this._eCommerceServiceClient.UpdateOrder(order, orderInfo, this._applicationSettings);                
        }

        public IOperationResult<IOrderInfo> GetUserOrderInfo(IOrder order, IList<OrderInfoRequests> requests = null, List<long> orderItemIds = null)
        {
            ISecuredCredentialsBase currentCredentials = null;
            // Credentials are looked up only when specific info requests are given; with null
            // requests, null credentials are passed.
            if(requests != null)
            {
                // Brand.None among the order's brands means no credentials are sent.
                currentCredentials = order.Info.Brands.Contains(Brand.None) ?
                    null :
                    SessionHandler.RetrieveCurrentCredentials(order.Info.Brands, order);
            }

            return this._eCommerceServiceClient.GetOrderInfo(
                order,
                this._applicationSettings,
                currentCredentials,
                requests,
                orderItemIds);
        }

        public void DeleteOrder(IOrderInfo order) 
        {
            this._eCommerceServiceClient.DeleteOrder(order.OrderId, this._applicationSettings);
        }

        public List<IDeleteOrderResult> DeleteMultipleOrders(List<IOrderInfo> orderList)
        {
            // Only the ids are sent; the per-order results come straight from the wrapper.
            return this._eCommerceServiceClient.DeleteMultipleOrders(orderList.Select(x => x.OrderId).ToList(), this._applicationSettings);
        }

        public long CopyOrder(long orderId)
        {
            return this._eCommerceServiceClient.CopyOrder(orderId, this._applicationSettings);
        }

        public List<ISendOrderResult> SendOrders(ISendOrderRequest request)
        {
            return this._eCommerceServiceClient.SendOrders(request, this._applicationSettings);
        }

        public long MergeOrders(List<long> ordersToBeMerged, bool deleteOriginalCarts)
        {
             return this._eCommerceServiceClient.MergeOrders(ordersToBeMerged, deleteOriginalCarts, this._applicationSettings);
        }

        public List<long> SplitOrders(List<long> orderIds, bool deleteSourceOrders)
        {
            return this._eCommerceServiceClient.SplitOrders(orderIds, deleteSourceOrders, this._applicationSettings);
        }

        public int GetOrderItemsCount(IOrder order)
        {
            return this._eCommerceServiceClient.GetOrderItemCount(order.Info.OrderId, this._applicationSettings);
        }

        public IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(IOrder order)
        {
            // Unlike GetUserOrderInfo, credentials are looked up here regardless of any requests,
            // with the same Brand.None rule.
            var currentCredentials = order.Info.Brands.Contains(Brand.None)
                ? null
                : SessionHandler.RetrieveCurrentCredentials(order.Info.Brands, order);

            return this._eCommerceServiceClient.GetOrderPriceAndAvailabilityInformation(order.Info.OrderId, this._applicationSettings, order.Info.Brands, currentCredentials);
        }

        public IList<Int64> GetToolsInOrder(IOrder currentOrder)
        {
            return this._eCommerceServiceClient.GetToolsInOrder(currentOrder.Info.OrderId, this._applicationSettings, currentOrder.Info.Brands);
        }

        /// <summary>
        /// This method will return a file stream containing the selected orders
        /// </summary>
        /// <param name="orderIds">A list of order Ids to export</param>
        /// <returns>A file stream containing the export data</returns>
        public Stream ExportOrder(List<long> orderIds, string filePath)
        {
            // The file path is passed to the wrapper as given, and the stream it returns goes back
            // to the caller unchanged.
            return this._eCommerceServiceClient.ExportOrders(orderIds, this._applicationSettings, filePath);
        }

        public IOperationResult<IOrderInfo> RequestQuote(IOrder order, string email, List<Brand> brands)
        {
            // The brands argument, not the order's own brands, decides whether credentials are
            // looked up and which are used.
            var currentCredentials = brands.Contains(Brand.None) ? null : SessionHandler.RetrieveCurrentCredentials(brands, order);

            return this._eCommerceServiceClient.RequestQuote(order.Info.OrderId, email, this._applicationSettings, currentCredentials, brands);
        }

        public bool SendQuoteFile(IOrder order, string email, List<Brand> brands)
        {
            // The same credential rule as RequestQuote, applied to the caller-supplied brands.
            var currentCredentials = brands.Contains(Brand.None) ? null : SessionHandler.RetrieveCurrentCredentials(brands, order);

            return this._eCommerceServiceClient.SendQuoteFile(order.Info.OrderId, email, this._applicationSettings, currentCredentials, brands);
        }

        #endregion
    }
}
