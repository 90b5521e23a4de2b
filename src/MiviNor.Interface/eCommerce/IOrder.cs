namespace MiviNor.Interface.eCommerce
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using DataContractsInterface;
	using DataContractsInterface.eCommerce;
	using DataContractsInterface.InventoryServices;
	using Enumerations.Constants;
	using Enumerations.Enum;
	using Enumerations.Shop;

	/// <summary>
	/// Order Interface.
	/// </summary>
	public interface IOrder : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
	{
		/// <summary>
		/// Gets the general information related to the order.
		/// </summary>
		/// <value>The information.</value>
		IOrderInfoExtended Info { get; set; }

		/// <summary>
		/// Gets or sets the size of the viewing.
		/// </summary>
		/// <value>The size of the viewing.</value>
		FindView ViewType { get; set; }

		/// <summary>
		/// Gets or sets the shopping cart status.
		/// </summary>
		/// <value>The shopping cart status.</value>
		ShoppingCartMode ShoppingCartStatus { get; set; }

		/// <summary>
		/// Gets or sets the checkout method.
		/// </summary>
		/// <value>The checkout method.</value>
		CheckoutMethod CheckoutMethod { get; set; }

		/// <summary>
		/// Gets or sets the warnings and errors.
		/// </summary>
		/// <value>The warnings and errors.</value>
		Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }

		/// <summary>
		/// Gets a value indicating whether this order is the one currently being viewed or edited.
		/// </summary>
		/// <value><c>true</c> if this order is the user's current order; otherwise, <c>false</c>.</value>
		bool IsCurrent { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is dirty.
		/// </summary>
		/// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
		bool IsDirty { get; set; }

		/// <summary>
		/// Gets the order items.
		/// </summary>
		/// <value>The order items.</value>
		IList<IOrderItemInfoExtended> OrderItems { get; }

		/// <summary>
		/// Gets the orders item count.
		/// </summary>
		/// <value>The orders item count.</value>
		int ItemsCount { get; }

		/// <summary>
		/// Sets the order data into an editable state.
		/// </summary>
		void StartEditingOrder();

		/// <summary>
		/// Adds the order item.
		/// </summary>
		/// <param name="orderItemInfo">The order item information.</param>
		/// <returns>
		/// Long is returned.
		/// </returns>
		long AddOrderItem(IOrderItemInfoExtended orderItemInfo);

		/// <summary>
		/// Deletes the order item.
		/// </summary>
		/// <param name="orderItemInfo">The order item.</param>
		/// <returns><c>True</c> when the item is deleted, <c>false</c> otherwise.</returns>
		bool DeleteOrderItem(IOrderItemInfoExtended orderItemInfo);

		/// <summary>
		/// Adds items to order.
		/// </summary>
		/// <param name="originType">Origin type of catalog item such as purchase order, quotation order, etc.</param>
		/// <param name="toolItemIds">The tool item object ids.</param>
		/// <param name="miscItemIds">The misc item object ids.</param>
		/// <param name="sparePartObjectIds">The spare part object ids.</param>
		/// <param name="productObjectIds">The product object ids.</param>
		/// <param name="inventoryItems">The inventory items.</param>
		/// <returns>
		/// Operation result of adding items to order.
		/// </returns>
		IAddItemsToOrderResult AddItemsToOrder(
			ItemOriginType originType,
			List<IAddItemByIdContext> toolItemIds = null,
			List<IAddItemByIdContext> miscItemIds = null,
			List<IAddItemByIdContext> sparePartObjectIds = null,
			List<IAddItemByIdContext> productObjectIds = null,
			List<IInventoryItemInfo> inventoryItems = null);

		/// <summary>
		/// Deletes the order items.
		/// </summary>
		/// <param name="orderItemInfos">The order items infos.</param>
		/// <returns>
		/// <c>True</c> when the order items are deleted, <c>false</c> otherwise.
		/// </returns>
		List<IDeleteOperationResult> DeleteOrderItems(List<IOrderItemInfoExtended> orderItemInfos);

		/// <summary>
		/// Updates the order item.
		/// </summary>
		/// <param name="orderItemId">The order item id.</param>
		/// <param name="quantity">The quantity.</param>
		/// <param name="partOrderNumber">The grade, the identifier of an order item.</param>
		/// <param name="brand">The brand of tool, the identifier of an order item.</param>
		/// <returns><c>True</c> when the item is updated, <c>false</c> otherwise.</returns>
		bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, Brand brand);

		/// <summary>
		/// Gets the recipients.
		/// </summary>
		IList<IRecipientInfo> GetAllRecipients();

		/// <summary>
		/// Gets the shipping addresses.
		/// </summary>
		/// <param name="recipientInfo">The recipient information.</param>
		IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo);

		/// <summary>
		/// Submits the order to the online ordering service if information is valid.
		/// </summary>
		/// <param name="orderId">Order id to submit.</param>
		/// <returns>The submit order result.</returns>
		IOperationResult<IOrderInfo> SubmitOrder(long orderId);

		/// <summary>
		/// Updates the order items with provided parameters
		/// </summary>
		/// <param name="orderItemIds">The order item ids.</param>
		/// <param name="partNo">The new part number.</param>
		/// <returns>The order item with the new part number and new unit price</returns>
		IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo);

		/// <summary>
		/// Updates the order items with provided parameters
		/// </summary>
		/// <param name="orderItemIds">The order item ids.</param>
		/// <param name="quantity">The new quantity.</param>
		/// <returns>The order item with the new quantity and new unit price</returns>
		IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity);

		/// <summary>
		/// Updates the order recipient details.
		/// </summary>
		/// <param name="recipientInfo">The recipient information.</param>
		/// <param name="shippingAddress">The shipping address.</param>
		/// <param name="carrierInfo">The carrier information.</param>
		/// <returns><c>True</c> when the order recipient info is updated, <c>false</c> otherwise.</returns>
		bool UpdateOrderRecipientDetails(IRecipientInfoBase recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo);

		/// <summary>
		/// Updates the order information with latest information from the online ordering service.
		/// </summary>
		/// <param name="orderItemIds">The order item ids. If this parameter is not null then the pricing
		/// of the order items are updated.</param>
		void UpdateOrderInfoWithLatestPricing(List<long> orderItemIds = null);

		/// <summary>
		/// Updates the order information without including the pricing.
		/// </summary>
		void UpdateOrderInfoWithoutIncludingPricing();

		/// <summary>
		/// Updates the order item pricing.
		/// </summary>
		/// <param name="orderItemsIds">The order items ids.</param>
		void UpdateOrderItemWithLatestPricing(List<long> orderItemsIds);

		/// <summary>
		/// Gets the information for order review.
		/// </summary>
		/// <param name="orderId">The order id.</param>
		/// <returns>
		/// Order info for order review.
		/// </returns>
		IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId);

		/// <summary>
		/// Gets the tool items in order. Does not return any spare parts.
		/// </summary>
		/// <returns>Hash Set of tools in order.</returns>
		HashSet<long> GetToolItemsInOrder();

		/// <summary>
		/// Gets the shipping options.
		/// </summary>
		/// <param name="recipientInfo">The recipient information.</param>
		/// <param name="shippingAddress">The shipping address.</param>
		/// <returns>List of carrier info which for the order</returns>
		IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress);

		/// <summary>
		/// Gets the spare parts in order.
		/// </summary>
		/// <returns>Hash Set of spare parts in order.</returns>
		HashSet<long> GetSparePartsInOrder();

		/// <summary>
		/// Determines whether a tool item is currently in the order.
		/// </summary>
		/// <param name="itemId">The tool item to have the order checked against.</param>
		/// <returns><c>True</c> if the tool item is in the order, <c>false</c> otherwise.</returns>
		bool IsToolItemInOrder(long itemId);

		/// <summary>
		/// Determines whether a spare part is currently in the order.
		/// </summary>
		/// <param name="partId">The spare part to have the order checked against.</param>
		/// <returns><c>True</c> if the spare part is in the order, <c>false</c> otherwise.</returns>
		bool IsSparePartInOrder(long partId);

		/// <summary>
		/// Determines whether a misc item is currently in the order.
		/// </summary>
		/// <param name="itemId">The misc item to be checked against the order.</param>
		/// <returns><c>True</c> if the misc item is in the order, <c>false</c> otherwise.</returns>
		bool IsMiscItemInOrder(long itemId);

		/// <summary>
		/// Gets the misc items in order.
		/// </summary>
		/// <returns>Hash Set of misc items in order.</returns>
		HashSet<long> GetMiscItemsInOrder();

		/// <summary>
		/// Exports the cart to Excel Call (for old ui)
		/// </summary>
		IOperationResult<IOrderInfo> ExportCart();

		/// <summary>
		/// Gets the cached order items.
		/// </summary>
		/// <returns>The cached order items.</returns>
		List<IOrderItemInfoExtended> GetCachedOrderItems();
	}
}
