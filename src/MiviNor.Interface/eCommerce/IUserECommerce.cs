namespace MiviNor.Interface.eCommerce
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using DataContractsInterface;
	using DataContractsInterface.eCommerce;
	using Enumerations.Enum;

	/// <summary>
	/// Current E-Commerce interface.
	/// </summary>
	public interface IUserECommerce : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
	{
		/// <summary>
		/// Selects the cart tool tray to purchase tools from.
		/// </summary>
		void ShowCartManagement();

		/// <summary>
		/// Refreshes the orders.
		/// </summary>
		void RefreshOrders();

		/// <summary>
		/// Gets the orders of the current user.
		/// </summary>
		/// <value>The orders.</value>
		IOrderCollection Orders { get; }

		/// <summary>
		/// Gets or sets the order that is being viewed or edited.
		/// </summary>
		/// <value>The current order.</value>
		IOrder CurrentOrder { get; set; }

		/// <summary>
		/// Adds the order.
		/// </summary>
		/// <param name="orderInfo">The order information.</param>
		/// <returns>The new order.</returns>
		IOrder AddOrder(IOrderInfoExtended orderInfo);

		/// <summary>
		/// Updates the order.
		/// </summary>
		/// <param name="addedOrder">Order to update</param>
		/// <param name="newOrderInfoExtended">The new order information.</param>
		/// <param name="refreshOrderInfo">if set to <c>true</c> [refresh order information].</param>
		void UpdateOrder(IOrder addedOrder, IOrderInfoExtended newOrderInfoExtended, bool refreshOrderInfo = false);

		/// <summary>
		/// Deletes the order.
		/// </summary>
		/// <param name="order">The order</param>
		void DeleteOrder(IOrderInfo order);

		/// <summary>
		/// Deletes the list of orders.
		/// </summary>
		/// <param name="orderList">The list of orders.</param>
		/// <returns>The result of delete operations.</returns>
		List<IDeleteOrderResult> DeleteMultipleOrders(List<IOrderInfo> orderList);

		/// <summary>
		/// Copies the order.
		/// </summary>
		/// <param name="orderId">The order id to copy.</param>
		/// <returns>An Order Id for the newly copied order.</returns>
		long CopyOrder(long orderId);

		/// <summary>
		/// Sets the data into an editable state.
		/// </summary>
		void StartEditingOrders();

		/// <summary>
		/// Called when order is going to by edited.
		/// </summary>
		/// <param name="order">The order.</param>
		void StartEditingOrder(IOrder order);

		/// <summary>
		/// Gets the order information.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <returns>Returns the operation result and either an empty information object or the order</returns>
		IOperationResult<IOrderInfo> GetOrderInfo(IOrder order);

		/// <summary>
		/// Gets the orders item count.
		/// </summary>
		/// <param name="order">The order to be counted.</param>
		/// <returns>order item count.</returns>
		int GetOrderItemsCount(IOrder order);

		/// <summary>
		/// Gets the order information with the latest pricing from Jaldetia.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="orderItemIds">The ids of orderItems for which pricing should me included.</param>
		/// <returns>Returns the operation result and either an empty information object or the order</returns>
		IOperationResult<IOrderInfo> GetOrderInfoWithLatestPricing(IOrder order, List<long> orderItemIds = null);

		/// <summary>
		/// Gets the order information with latest pricing and availability
		/// </summary>
		/// <param name="order">The order to gather information from</param>
		/// <returns>Updated Total and Pricing for the order info items</returns>
		IOperationResult<IOrderPriceInformation> GetOrderPriceAndAvailabilityInformation(IOrder order);

		/// <summary>
		/// Gets the tools in order.
		/// </summary>
		/// <param name="currentOrder">The current order.</param>
		IList<long> GetToolsInOrder(IOrder currentOrder);

		/// <summary>
		/// Exports the order.
		/// </summary>
		/// <param name="orderIds">The order ids.</param>
		/// <param name="filePath">The file path to the save directory, if applicable.</param>
		/// <returns>The operation result</returns>
		Stream ExportOrder(List<long> orderIds, string filePath);

		/// <summary>
		/// Requests a quote for order.
		/// </summary>
		/// <param name="order">The current order.</param>
		/// <param name="email">The email to have the quote sent to.</param>
		/// <param name="brands">The brands.</param>
		/// <returns>The generated quote</returns>
		IOperationResult<IOrderInfo> RequestQuoteForOrder(IOrder order, string email, List<Brand> brands);

		/// <summary>
		/// Sends the quote file for order.
		/// </summary>
		/// <param name="order">The current order.</param>
		/// <param name="email">The email to have the quote sent to.</param>
		/// <param name="brands">The brands.</param>
		/// <returns><c>True</c> when the quote file is sent, <c>false</c> otherwise.</returns>
		bool SendQuoteFileForOrder(IOrder order, string email, List<Brand> brands);

		/// <summary>
		/// Send orders to online ordering service.
		/// In case of multiple orders in the request the result is a single list of operations
		/// representing the result of the "merge" operation </summary>
		/// <param name="request">The content of the request.
		/// If request.SendOrderRequest is set to Merge then the OrderInfoList must contain the list of
		/// orders to be merged. Results are 2 operations: one to merge the (cached) orders and another one
		/// to send the merged order.
		/// Otherwise only the OrderInfo object must be set.
		/// </param>
		/// <returns>A list of successes and failures operation results.</returns>
		List<ISendOrderResult> SendOrders(ISendOrderRequest request);

		/// <summary>
		/// Merges orders into one order.
		/// </summary>
		/// <param name="ordersToBeMerged">The orders to be merged.</param>
		/// <param name="deleteOriginalCarts">Whether Carts should be deleted after merging</param>
		/// <returns>The object id of the merged order</returns>
		long MergeOrders(List<IOrderInfoExtended> ordersToBeMerged, bool deleteOriginalCarts = false);

		/// <summary>
		/// Splits the orders contained in orderIds.
		/// </summary>
		/// <param name="orderIds">The orders to be split.</param>
		/// <param name="deleteSourceCarts">Whether Carts should be deleted after splitting</param>
		/// <returns>
		/// The object ids of new Carts
		/// </returns>
		List<long> SplitOrders(List<long> orderIds, bool deleteSourceCarts);
	}
}
