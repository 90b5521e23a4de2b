/*
 * Order-level operations for a user: listing, adding, updating, deleting, copying, merging,
 * splitting, exporting, price and availability, quotes, sending, and counting items. Results come
 * back as ids, IOperationResult wrappers, or per-order result lists.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using System.IO;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using DataContractsInterface;
    using DataContractsInterface.eCommerce;
    using eCommerce;

    public interface IOrderManager
    {
        IOrderCollection GetCurrentUserOrders(IUser user, IOrder currentOrder);
        void DeleteOrder(IOrderInfo order);
        List<IDeleteOrderResult> DeleteMultipleOrders(List<IOrderInfo> orderList);
        long CopyOrder(long orderId);
        IOrder AddOrder(IUser user, IOrderInfoExtended orderInfo);
        void UpdateOrderForUser(IOrder order, IOrderInfo orderInfo);
        /// <summary>
        /// requests and orderItemIds are optional and both default to null.
        /// </summary>
        IOperationResult<IOrderInfo> GetUserOrderInfo(IOrder order, IList<OrderInfoRequests> requests = null, List<long> orderItemIds = null);
        IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(IOrder order);
        IList<long> GetToolsInOrder(IOrder currentOrder);
        /// <summary>
        /// Takes a file path and also returns a Stream.
        /// </summary>
        Stream ExportOrder(List<long> orderIds, string filePath);
        /// <summary>
        /// Quote requests take an email address and a list of brands.
        /// </summary>
        IOperationResult<IOrderInfo> RequestQuote(IOrder order, string email, List<Brand> brands);
        bool SendQuoteFile(IOrder order, string email, List<Brand> brands);
        List<ISendOrderResult> SendOrders(ISendOrderRequest request);
        /// <summary>
        /// Returns a single id. deleteOriginalCarts decides whether the source orders are kept.
        /// </summary>
        long MergeOrders(List<long> ordersToBeMerged, bool deleteOriginalCarts);
        /// <summary>
        /// Returns a list of ids. deleteSourceOrders decides whether the source orders are kept.
        /// </summary>
        List<long> SplitOrders(List<long> orderIds, bool deleteSourceOrders);
        int GetOrderItemsCount(IOrder order);
    }
}
