/*
 * Implements IOrder and IHistoryPage with fixed answers: every method ignores its arguments and no
 * method changes any member. Navigation and status members are plain auto-properties, and Info
 * starts as a new OrderInfoStub. Item queries return empty collections, membership checks return
 * true, and update and delete calls return true. Recipient, shipping address and carrier lookups
 * each return a one-element list built from literal values.
 */
using MiviNor.MobilePresenters.Models;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Data.eCommerce;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.MobilePresenters.Stubs
{
	public partial class OrderStub : NotifyPropertyChangedBase, IOrder, IHistoryPage
	{
		/// <summary>
		/// Gives Info an object at construction, so Info is not null on a new instance.
		/// </summary>
		public OrderStub()
		{
			Info = new OrderInfoStub();
		}

		public IOrderInfoExtended Info { get; set; }
		public Enumerations.Constants.FindView ViewType { get; set; }
		public Enumerations.Constants.ShoppingCartMode ShoppingCartStatus { get; set; }
		public Enumerations.Constants.CheckoutMethod CheckoutMethod { get; set; }
		public Dictionary<Enumerations.Constants.AppMessageType, List<string>> WarningsAndErrors { get; set; }
		public bool IsCurrent { get; set; }
		public bool IsDirty { get; set; }
		public bool IsRootPage { get; set; }
		public bool IsPointerNewPage { get; set; }
		public object Pointer { get; set; }
		public IHistory<IHistoryPage> CurrentNavigationHistory { get; set; }

		/// <summary>
		/// The cached items, which the stub keeps empty.
		/// </summary>
		public IList<IOrderItemInfoExtended> OrderItems => GetCachedOrderItems();

		/// <summary>
		/// Always 0, because OrderItems calls GetCachedOrderItems, which builds a new empty list on
		/// each read.
		/// </summary>
		public int ItemsCount => OrderItems.Count;

		/// <summary>
		/// Does nothing; Pointer keeps whatever value it had.
		/// </summary>
		public void SetPointerToSelf()
		{
		}

		/// <summary>
		/// No-op; no editing state is recorded.
		/// </summary>
		public void StartEditingOrder()
		{
		}

		/// <summary>
		/// Returns 0 for any item and stores nothing, so ItemsCount stays 0.
		/// </summary>
		public long AddOrderItem(IOrderItemInfoExtended orderItemInfo)
		{
			return 0;
		}

		/// <summary>
		/// Returns true without removing anything.
		/// </summary>
		public bool DeleteOrderItem(IOrderItemInfoExtended orderItemInfo)
		{
			return true;
		}

		/// <summary>
		/// Id-context overload; returns a new AddItemsToOrderResult and ignores every list.
		/// </summary>
		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<IAddItemByIdContext> toolItemIds = null,
			List<IAddItemByIdContext> miscItemIds = null,
			List<IAddItemByIdContext> sparePartObjectIds = null, List<IAddItemByIdContext> productObjectIds = null,
			List<IInventoryItemInfo> inventoryItems = null)
		{
			return new AddItemsToOrderResult();
		}

		/// <summary>
		/// Brand-keyed dictionary overload; returns a fresh result just like the id-context
		/// overload.
		/// </summary>
		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<long> toolItemIds = null, List<long> miscItemIds = null,
			Dictionary<Brand, List<long>> sparePartObjectIds = null, Dictionary<Brand, List<long>> productObjectIds = null,
			List<IInventoryItemInfo> inventoryItems = null)
		{
			return new AddItemsToOrderResult();
		}

		/// <summary>
		/// Unlike the other two overloads, this one returns null, so callers must null-check its
		/// result.
		/// </summary>
		public IAddItemsToOrderResult AddItemsToOrder(ItemOriginType originType, List<long> toolItemIds = null, List<long> miscItemIds = null,
			List<long> sparePartObjectIds = null, List<long> productObjectIds = null)
		{
			return null;
		}

		/// <summary>
		/// Empty list, so no per-item delete outcomes are reported.
		/// </summary>
		public List<IDeleteOperationResult> DeleteOrderItems(List<IOrderItemInfoExtended> orderItemInfos)
		{
			return new List<IDeleteOperationResult>();
		}

		/// <summary>
		/// Both UpdateOrderItem overloads return true and change nothing.
		/// </summary>
		public bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber, Brand brand)
		{
			return true;
		}

		public bool UpdateOrderItem(long orderItemId, int quantity, string partOrderNumber)
		{
			return true;
		}

		/// <summary>
		/// Builds a new one-item list on each call, wrapping a data contract RecipientInfo whose
		/// only set field is a literal Name.
		/// </summary>
		public IList<IRecipientInfo> GetAllRecipients()
		{
			var rInfo = new List<IRecipientInfo>();
			rInfo.Add(new RecipientInfo(new DataContracts.eCommerce.RecipientInfo() { Name = "zxc" }));
			return rInfo;
		}
		/// <summary>
		/// One-element list holding an address with only Name set; recipientInfo is not read.
		/// </summary>
		public IList<IShippingAddress> GetShippingAddresses(IRecipientInfo recipientInfo)
		{
			return new List<IShippingAddress>
			{
				new DataContracts.eCommerce.ShippingAddress()
				{
					Name = "qwe"
				}
			};
		}

		/// <summary>
		/// Every IOperationResult method here returns a new DataOperationResult constructed with
		/// true, without looking at its ids or other arguments.
		/// </summary>
		public IOperationResult<IOrderInfo> SubmitOrder(long orderId)
		{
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

		/// <summary>
		/// Returns true without storing the recipient, address or carrier.
		/// </summary>
		public bool UpdateOrderRecipientDetails(IRecipientInfoBase recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo)
		{
			return true;
		}

		/// <summary>
		/// No-op; Info is left unchanged.
		/// </summary>
		public void UpdateOrderInfoWithLatestPricing()
		{
		}

		public void UpdateOrderInfoWithoutIncludingPricing()
		{
		}

		public IOperationResult<IOrderInfo> GetOrderInfoForReview(long orderId)
		{
			return new DataOperationResult<IOrderInfo>(true);
		}

		/// <summary>
		/// Each Get...InOrder method returns a new empty HashSet, so adding to the result has no
		/// lasting effect.
		/// </summary>
		public HashSet<long> GetToolItemsInOrder()
		{
			return new HashSet<long>();
		}

		/// <summary>
		/// One-element list holding a CarrierInfo built from literal constructor arguments; neither
		/// argument is read.
		/// </summary>
		public IList<ICarrierInfo> GetCarrierShippingOptions(IRecipientInfo recipientInfo, IShippingAddress shippingAddress)
		{
			return new List<ICarrierInfo>
			{
				new CarrierInfo("123", "zxc", "123", true)
			};
		}

		public HashSet<long> GetSparePartsInOrder()
		{
			return new HashSet<long>();
		}

		/// <summary>
		/// Returns true for any id without consulting GetToolItemsInOrder.
		/// </summary>
		public bool IsToolItemInOrder(long itemId)
		{
			return true;
		}

		/// <summary>
		/// Like the tool check, returns true for any id; the misc item check below behaves the same
		/// way.
		/// </summary>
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

		/// <summary>
		/// Builds a new empty list on every call, so items added to the returned list, or to
		/// OrderItems, are gone by the next read.
		/// </summary>
		public List<IOrderItemInfoExtended> GetCachedOrderItems()
		{
			return new List<IOrderItemInfoExtended>();
		}

		/// <summary>
		/// A call with no arguments binds to the parameterless overload, because C# prefers the
		/// candidate that needs no default value filled in.
		/// </summary>
		public void UpdateOrderInfoWithLatestPricing(List<long> orderItemIds = null)
		{
		}

		/// <summary>
		/// No-op; the ids are ignored.
		/// </summary>
		public void UpdateOrderItemWithLatestPricing(List<long> orderItemsIds)
		{
		}
	}
}
