using MiviNor.DataContracts;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.MobilePresenters.Models;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace MiviNor.MobilePresenters.Stubs
{
	public partial class OrderStub : NotifyPropertyChangedBase, IOrder
	{
		/// <summary>
		/// No-op kept to satisfy IOrder.
		/// </summary>
		public void SetPointerToSelf()
		{
			return;
		}


		public OrderStub()
		{
			// Info is the only state set up; everything else ignores it.
			Info = new OrderInfoStub();
		}

		public void StartEditingOrder()
		{
			return;
		}

		public long AddOrderItem(IOrderItemInfoExtended orderItemInfo)
		{
			// Always returns id 0 and stores nothing.
			return 0;
		}

		public bool DeleteOrderItem(IOrderItemInfoExtended orderItemInfo)
		{
			return true;
		}

		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<IAddItemByIdContext> toolItemIds = null, List<IAddItemByIdContext> miscItemIds = null, List<IAddItemByIdContext> sparePartObjectIds = null,
			List<IAddItemByIdContext> productObjectIds = null,
			List<IInventoryItemInfo> inventoryItems = null)
		{
			return new AddItemsToOrderResult();
		}

		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<long> toolItemIds = null, List<long> miscItemIds = null,
			Dictionary<Brand,List<long>> sparePartObjectIds = null, Dictionary<Brand, List<long>> productObjectIds = null, List<IInventoryItemInfo> inventoryItems = null)
		{
			return new AddItemsToOrderResult();
		}

		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<long> toolItemIds = null, List<long> miscItemIds = null,
			List<long> sparePartObjectIds = null, List<long> productObjectIds = null)
		{
			// Unlike the other overloads this one returns null, so callers must handle a null
			// result.
			return null;
		}

		public List<IDeleteOperationResult> DeleteOrderItems(List<IOrderItemInfoExtended> orderItemInfos)
		{
			return new List<IDeleteOperationResult>();
		}

		public bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, Brand brand)
		{
			return true;
		}

		public bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber)
		{
			return true;
		}

		public IList<IRecipientInfo> GetAllRecipients()
		{
			var recipients = new List<IRecipientInfo>();
			// Always one sample recipient whatever is asked.
			recipients.Add(new MiviNor.Data.eCommerce.RecipientInfo(new MiviNor.DataContracts.eCommerce.RecipientInfo(){Name = "zxc"}));
			return recipients;
		}

		public IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo)
		{
			// Returns one sample address regardless of the recipient passed in.
			return new List<IShippingAddress> { new ShippingAddress { Name = "qwe" } };
		}

		public IOperationResult<IOrderInfo> SubmitOrder(long orderId)
		{
			// Reports success without an order payload for every id.
			return new DataOperationResult<IOrderInfo>(true);
		}

		public IOperationResult<IOrderInfo> UpdateOrderItems(List<long> orderItemIds, string partNo)
		{
			return new DataOperationResult<IOrderInfo>(true);
		}

		public IOperationResult<IOrderInfo> UpdateOrderItemsTotalQuantity(List<long> orderItemIds, int quantity)
		{
			return new DataOperationResult<IOrderInfo>(true);
		}

		public bool UpdateOrderRecipientDetails(IRecipientInfoBase recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo)
		{
			return true;
		}

		public void UpdateOrderInfoWithLatestPricing()
		{
			return;
		}

		public void UpdateOrderInfoWithoutIncludingPricing()
		{
			return;
		}

		public IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId)
		{
			return new DataOperationResult<IOrderInfo>(true);
		}

		public HashSet<long> GetToolItemsInOrder()
		{
			return new HashSet<long>();
		}

		public IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress)
		{
			// Always one fixed sample carrier option.
			return new List<ICarrierInfo> { new MiviNor.Data.eCommerce.CarrierInfo("123", "zxc", "123", true) };	
		}

		public HashSet<long> GetSparePartsInOrder()
		{
			return new HashSet<long>();
		}

		public bool IsToolItemInOrder(long itemId)
		{
			// Every item counts as in the order, while GetToolItemsInOrder still returns an empty
			// set.
			return true;
		}

		public bool IsSparePartInOrder(long partId)
		{
			return true;
		}
		public bool IsMiscItemInOrder(long itemId)
		{
			return true;
		}

		public HashSet<long> GetMiscItemsInOrder()
		{
			return new HashSet<long>();
		}

		public IOperationResult<IOrderInfo> ExportCart()
		{
			return new DataOperationResult<IOrderInfo>(true);
		}

		public List<IOrderItemInfoExtended> GetCachedOrderItems()
		{
			// Empty cached list, so lookups by cached items find nothing.
			return new List<IOrderItemInfoExtended>();
		}

		public void UpdateOrderInfoWithLatestPricing(List<long> orderItemIds = null)
		{
			return;
		}

		public void UpdateOrderItemWithLatestPricing(List<long> orderItemsIds)
		{
			return;
		}
	}
}
