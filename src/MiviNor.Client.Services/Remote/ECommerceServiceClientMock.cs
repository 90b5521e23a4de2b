/*
 * Stands in for the e-commerce service client by answering its calls from memory: orders sit in a
 * concurrent dictionary keyed by order id, items sit in a second one keyed by an item id unique
 * across orders, and recipients and shipping addresses are generated from fixed patterns. An order
 * is created only the first time GetOrderInfo is asked for an unknown id. After that, UpdateOrder,
 * UpdateOrderRecipientDetails, AddToolItemToOrder and the pricing step of GetOrderInfo change that
 * same stored object in place, and SubmitOrder, GetOrderInfoForReview and ListCurrentUserOrders
 * read it back. The bool-returning calls report true whether or not the id is known, while
 * GetCarriers passes through to the base client. Random values use fixed seeds, so prices and
 * address counts repeat.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.Data.eCommerce;
using MiviNor.DataContracts.eCommerce;
using PriceAndAvailability = MiviNor.Data.eCommerce.PriceAndAvailability;
using Price = MiviNor.Data.eCommerce.Price;
using Weight = MiviNor.Data.eCommerce.Weight;
using Availability = MiviNor.Data.eCommerce.Availability;
using RecipientInfo = MiviNor.Data.eCommerce.RecipientInfo;
using OrderInfo = MiviNor.Data.eCommerce.OrderInfo;
using OrderItemInfo = MiviNor.Data.eCommerce.OrderItemInfo;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Temporarily mocks the calls to the actual ECommerce Service while it is still being developed.  Will be removed
    /// once the actual ECommerce service is available.
    /// </summary>
    public class ECommerceServiceClientMock : ECommerceServiceClient
    {
        /// <summary>
        /// Held by UpdateOrder, the insert step of GetOrderInfo and ListCurrentUserOrders, which
        /// serializes those three against each other.
        /// </summary>
        private object _orderLock = new object();
        /// <summary>
        /// Taken only around the GetOrAdd call in AddToolItemToOrder.
        /// </summary>
        private object _orderItemLock = new object();
        /// <summary>
        /// Stored orders keyed by order id. The values are the live objects handed out by
        /// GetOrderInfo, so callers and the update methods share and modify the same instances.
        /// </summary>
        private ConcurrentDictionary<long, IOrderInfo> _orderIdToObjectMap = new ConcurrentDictionary<long, IOrderInfo>();
        /// <summary>
        /// Read by GetSpecifiedOrderInfo to attach a recipient to a newly built order; an id with
        /// no entry yields a null recipient.
        /// </summary>
        private Dictionary<long, IRecipientInfo> _orderToRecipientInfoMap = new Dictionary<long, IRecipientInfo>();
        /// <summary>
        /// Read by GetSpecifiedOrderInfo in the same way for the shipping address; an id with no
        /// entry yields a null address.
        /// </summary>
        private Dictionary<long, IShippingAddress> _orderToShippingInfoMap = new Dictionary<long, IShippingAddress>();
        /// <summary>
        /// Every item created for any order, keyed by its item id. UpdateOrderItemQuantity finds
        /// items here, and RemoveOrder leaves an order's items in this map.
        /// </summary>
        private ConcurrentDictionary<long, IOrderItemInfo> _orderItemToIdMap = new ConcurrentDictionary<long, IOrderItemInfo>();

        public ECommerceServiceClientMock(MiviNorClient miviNorClient)
            : base(miviNorClient)
        {
        }

        /// <summary>
        /// Returns the same ten generated recipients on every call; all arguments, including
        /// orderId and cb, are ignored.
        /// </summary>
        public override IList<IRecipientInfo> GetRecipients(IApplicationSettings applicationSettings, ICredentialsBase credentials, List<Brand> brands, bool isForCustomTool = false, long orderId = 0, OnResult<IList<IRecipientInfo>> cb = null)
        {
            return GetRecipientsMock();
        }


        public override IList<IShippingAddress> GetShippingAddresses(IApplicationSettings applicationSettings, IRecipientInfo recipientInfo, ICredentialsBase credentials, List<Brand> brands, bool isForCustomTool = false,
 OnResult<IList<IShippingAddress>> cb = null)
        {
            // Wraps the e-commerce exception type in ClientWebServiceException so callers see the
            // client-side exception; other exception types pass through unchanged.
            try
            {
                return this.GetAddressesMock(recipientInfo);
            }
            catch (MiviNorECommerceException mcex)
            {
                throw new ClientWebServiceException(mcex.Message, mcex);
            }
        }

        /// <summary>
        /// Reports success for any order id with one fixed warning. The order stays stored, and
        /// OrderInfo is null when the id was never created through GetOrderInfo.
        /// </summary>
        public override IECommerceServiceResult SubmitOrder(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            Dictionary<AppMessageType, List<string>> warningsAndErrors = new Dictionary<AppMessageType, List<string>>();
            warningsAndErrors.Add(AppMessageType.Warning, new List<string>() {
                "Sample submission error"
            });

            IOrderInfo orderInfoObj;
            this._orderIdToObjectMap.TryGetValue(orderId, out orderInfoObj);
            return new ECommerceServiceResult()
            {
                IsSuccess = true,
                OrderInfo = orderInfoObj,
                WarningsAndErrors = warningsAndErrors
            };
        }


        /// <summary>
        /// Does no work; prices and availability are filled in by GetOrderInfo when it is called
        /// with requests.
        /// </summary>
        public override bool PopulatePriceAndAvailability(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, Brand brand, OnResult<bool> cb = null)
        {
            return true;
        }

        /// <summary>
        /// Only description, purchase order number, customer contact and title are copied onto the
        /// stored order. The date, carrier, voucher and email arguments are ignored, and an unknown
        /// id still returns true.
        /// </summary>
        public override bool UpdateOrder(long orderId, string purchaseOrderNo, string description, DateTime? requestedDeliveryDateUtc, string endCustPurchaseOrderNo, string carrierAccount,
 string voucherCode, string confirmationEmail, string customerContact, string title, IApplicationSettings applicationSettings, List<Brand> brands, OnResult<bool> cb = null)
        {
            lock (this._orderLock)
            {
                if (this._orderIdToObjectMap.ContainsKey(orderId))
                {
                    IOrderInfo orderInfoObj;
                    this._orderIdToObjectMap.TryGetValue(orderId, out orderInfoObj);
                    if (orderInfoObj != null)
                    {
                        orderInfoObj.Description = description;
                        orderInfoObj.PurchaseOrderNo = purchaseOrderNo;
                        orderInfoObj.CustomerContact = customerContact;
                        orderInfoObj.Title = title;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the quantity on the shared item object, so the change shows through the owning
        /// order's OrderItems and feeds the next subtotal computed by GetOrderInfo.
        /// </summary>
        public override bool UpdateOrderItemQuantity(long orderItemId, int quantity, IApplicationSettings applicationSettings, Brand brand, OnResult<bool> cb = null)
        {
            lock (this._orderItemToIdMap)
            {
                if (this._orderItemToIdMap.ContainsKey(orderItemId))
                {
                    IOrderItemInfo orderItemInfo;
                    this._orderItemToIdMap.TryGetValue(orderItemId, out orderItemInfo);
                    if (orderItemInfo != null)
                    {
                        orderItemInfo.Quantity = quantity;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Drops the order from the map, and returns true even when nothing was removed. Its items
        /// stay in the item map, so later item ids keep counting upward.
        /// </summary>
        public override bool RemoveOrder(long orderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            IOrderInfo orderInfo;
            this._orderIdToObjectMap.TryRemove(orderId, out orderInfo);
            return true;
        }

        /// <summary>
        /// Replaces the order's recipient with the generated recipient that matches both
        /// RecipientId and SalesOrganization, for example RecipientId "3" with SalesOrganization
        /// "saleorg_3". carrierInfo and credentials are not used.
        /// </summary>
        public override bool UpdateOrderRecipientDetails(IApplicationSettings applicationSettings, long orderId, IRecipientInfoBase recipientInfoBase, IShippingAddress shippingAddress,
ICarrierInfo carrierInfo, ICredentialsBase credentials, List<Brand> brands, OnResult<bool> cb = null)
        {
            if (this._orderIdToObjectMap.ContainsKey(orderId))
            {
                IOrderInfo orderInfoObj = this._orderIdToObjectMap[orderId];
                if (orderInfoObj != null)
                {
                    // First throws InvalidOperationException when no generated recipient matches,
                    // so only ids "1" to "10" paired with their own sales organization succeed.
                    orderInfoObj.RecipientInfo = this.GetRecipientsMock().First(p =>
                        p.RecipientId == recipientInfoBase.RecipientId && p.SalesOrganization == recipientInfoBase.SalesOrganization);
                    // The shipping address object is stored as given and is not checked against
                    // GetShippingAddresses.
                    orderInfoObj.ShippingAddress = shippingAddress;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends a newly generated tool item to a stored order and returns its item id, or
        /// returns 0 when the order is not stored. toolItemId and originType do not shape the item.
        /// </summary>
        public override long AddToolItemToOrder(long orderId, long toolItemId, ItemOriginType originType, IApplicationSettings applicationSettings, Brand brand, OnResult<long> cb = null)
        {
            lock (this._orderIdToObjectMap)
            {
                IOrderInfo orderInfoObj;
                this._orderIdToObjectMap.TryGetValue(orderId, out orderInfoObj);
                if (orderInfoObj == null)
                {
                    return 0;
                }

                // New item ids are the highest item id in _orderItemToIdMap plus one, starting at 1,
                // so ids are unique across all orders and each order's items have their own keys.
                long newOrderItemId = this._orderItemToIdMap.Any()
                    ? this._orderItemToIdMap.Keys.Max() + 1
                    : 1;

                IOrderItemInfo orderItemInfo = this.CreateOrderItem(orderInfoObj.OrderId, newOrderItemId);
                lock (this._orderItemLock)
                {
                    IOrderItemInfo newOrderItemInfo = orderItemInfo;
                    // GetOrAdd keeps whatever item is already stored under this id. Since ids are
                    // not reused across orders, the newly created item is the one stored here.
                    orderItemInfo = this._orderItemToIdMap.GetOrAdd(newOrderItemId, (key) => newOrderItemInfo);
                }

                // Copies the current items, adds the new one and assigns a fresh list, so a list a
                // caller got earlier from OrderItems is not altered. OrderItems must be non-null
                // here, because the List constructor rejects null.
                IList<IOrderItemInfo> lst = new List<IOrderItemInfo>(orderInfoObj.OrderItems)
                {
                    orderItemInfo
                };
                orderInfoObj.OrderItems = new List<IOrderItemInfo>(lst);
                return newOrderItemId;
            }
        }

        public override bool RemoveOrderItem(long orderItemId, IApplicationSettings applicationSettings, Brand brand, OnResult<bool> cb = null)
        {
            return true;
        }

        /// <summary>
        /// There are three outcomes. A stored order with non-empty requests is repriced, and a
        /// stored order without them is returned as is. An unknown id gets a new order built and
        /// stored, without prices even if requests were given.
        /// </summary>
        public override IECommerceServiceResult GetOrderInfo(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, List<Brand> brands, IList<OrderInfoRequests> requests = null, List<long> orderItemIds = null, OnResult<IECommerceServiceResult> cb = null)
        {
            // If requests is non-empty, we are in the step of checkout process, and we need to simulate the price & availability too
            if (requests != null && requests.Any() && this._orderIdToObjectMap.ContainsKey(orderId))
            {
                IOrderInfo orderInfoObj = this._orderIdToObjectMap[orderId];
                // The fixed seed 123 makes every pricing pass draw the same sequence, so the item
                // at a given position gets the same price each time while item order is unchanged.
                Random random = new Random(123);
                int index = 0;
                // Totals are reset before summing, so repeated calls do not accumulate.
                orderInfoObj.Subtotal = 0;
                orderInfoObj.Total = 0;
                foreach (IOrderItemInfo orderItemInfo in orderInfoObj.OrderItems)
                {
                    // NextDouble is in [0, 1), so list prices fall in [0, 200) and weights in [0,
                    // 10).
                    decimal listPrice = (decimal)random.NextDouble() * 200;
                    // Each item gets availability for its full quantity five days from today, and
                    // the same drawn value is used for all three price amounts.
                    orderItemInfo.PriceAndAvailability = new PriceAndAvailability(index, orderId.ToString(), orderItemInfo.Quantity,
                        new Price("$", listPrice, listPrice, listPrice, 0, "$"), new Weight(random.NextDouble() * 10, "lbs"),
                        new List<IAvailability>() { new Availability(orderItemInfo.Quantity, DateTime.Today.AddDays(5)) }, new Dictionary<AppMessageType, List<string>>(), 0, "");
                    // Example: two items with quantities 2 and 3 and drawn prices 10 and 20 give a
                    // subtotal of 2*10 + 3*20 = 80.
                    orderInfoObj.Subtotal += listPrice * (decimal)orderItemInfo.Quantity;
                    index++;
                }

                // No tax or shipping is added, so Total equals Subtotal.
                orderInfoObj.Total = orderInfoObj.Subtotal;

                return new ECommerceServiceResult() { IsSuccess = true, OrderInfo = orderInfoObj };
            }

            if (this._orderIdToObjectMap.ContainsKey(orderId))
            {
                return new ECommerceServiceResult() { IsSuccess = true, OrderInfo = this._orderIdToObjectMap[orderId] };
            }

            // Built outside the lock. If another thread stores the same id first, this object is
            // discarded and the stored one is returned.
            IOrderInfo orderInfo = this.GetSpecifiedOrderInfo(orderId);

            lock (this._orderLock)
            {
                if (!this._orderIdToObjectMap.ContainsKey(orderId))
                {
                    // TryAdd runs inside the lock after the ContainsKey check, so only one order
                    // object per id is ever stored.
                    this._orderIdToObjectMap.TryAdd(orderId, orderInfo);
                }
                else
                {
                    return new ECommerceServiceResult() { IsSuccess = true, OrderInfo = this._orderIdToObjectMap[orderId] };
                }
            }

            return new ECommerceServiceResult() { IsSuccess = true, OrderInfo = orderInfo };
        }

        /// <summary>
        /// Unlike GetOrderInfo, this never creates an order: an unknown id returns null rather than
        /// a failed result.
        /// </summary>
        public override IECommerceServiceResult GetOrderInfoForReview(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, List<Brand> brands, OnResult<IECommerceServiceResult> cb = null)
        {
            if (this._orderIdToObjectMap.ContainsKey(orderId))
            {
                return new ECommerceServiceResult() { IsSuccess = true, OrderInfo = this._orderIdToObjectMap[orderId] };
            }

            return null;
        }

        /// <summary>
        /// Returns a snapshot list of the stored orders that does not change when orders are added
        /// or removed later; ownedByOnly is ignored.
        /// </summary>
        public override IEnumerable<IOrderInfoBase> ListCurrentUserOrders
(IApplicationSettings applicationSettings, bool ownedByOnly = false, OnResult<IEnumerable<IOrderInfoBase>> cb = null)
        {
            lock (this._orderLock)
            {
                if (this._orderIdToObjectMap.Any())
                {
                    return this._orderIdToObjectMap.Values.ToList();
                }

                return new List<IOrderInfoBase>();
            }
        }


        /// <summary>
        /// Carriers come from the base client's implementation, unlike the other calls here.
        /// </summary>
        public override IList<ICarrierInfo> GetCarriers(IApplicationSettings applicationSettings, IRecipientInfo recipientInfo, IShippingAddress shippingAddress, ICredentialsBase credentials,
 List<Brand> brands, OnResult<IList<ICarrierInfo>> cb = null)
        {
            return base.GetCarriers(applicationSettings, recipientInfo, shippingAddress, credentials, brands, cb);
        }

        /// <summary>
        /// Builds ten recipients numbered 1 to 10, whose RecipientId and SalesOrganization strings
        /// both end in that number. New objects are created on every call, so stored orders never
        /// share a recipient instance with another call's result.
        /// </summary>
        private IList<IRecipientInfo> GetRecipientsMock()
        {
            IList<IRecipientInfo> recipientInfos = new List<IRecipientInfo>();
            for (int i = 1; i <= 10; i++)
            {
                IRecipientInfo recipientInfo = new RecipientInfo(i.ToString(), "name_" + i.ToString(),
                                                                "title_" + i.ToString(), "fistname_" + i.ToString(), "lastname_" + i.ToString(), "firstname.lastname@blablabla.com",
                     "saleorg_" + i.ToString(), "dist_channel" + i.ToString(), "division_" + i.ToString(), "paymentTerms_" + i.ToString(), false, null, 0, 0, 0);


                recipientInfos.Add(recipientInfo);
            }

            return recipientInfos;
        }

        private IList<IShippingAddress> GetAddressesMock(IRecipientInfo recipientInfo)
        {
            // Seeding with the recipient id makes the count repeatable: each recipient always gets
            // the same number of addresses, between 0 and 4 because Next(5) excludes 5.
            // Int32.Parse throws for ids that are not integer text.
            int num1 = new Random(Int32.Parse(recipientInfo.RecipientId)).Next(5);
            IList<IShippingAddress> shippingAddresses = new List<IShippingAddress>();
            for (int i = 1; i <= num1; i++)
            {
                // Every recipient's addresses use the same index-based values, so address 1 of one
                // recipient equals address 1 of another.
                IShippingAddress shippingInfo = new ShippingAddress(i.ToString(), "houseNo_" + i.ToString(),
                                                                   "street_" + i.ToString(), "street2_" + i.ToString(), "city_" + i.ToString(),
                                                                   "state_" + i.ToString(), "zipcode_" + i.ToString(), "country_" + i.ToString(), "phone_" + i.ToString(), "fax_" + i.ToString(), "email" + i.ToString() + "@test.com", "stateCode_" + i.ToString(),
                                                                   "countryCode_" + i.ToString(), "name_" + i.ToString());

                shippingAddresses.Add(shippingInfo);
            }

            return shippingAddresses;
        }

        /// <summary>
        /// Builds a fresh active order for the given id with no items, zero amounts and one job
        /// origin. The recipient and shipping address come from the lookup maps and are null when
        /// absent.
        /// </summary>
        private IOrderInfo GetSpecifiedOrderInfo(long orderId)
        {
            IRecipientInfo recipientInfo;
            this._orderToRecipientInfoMap.TryGetValue(orderId, out recipientInfo);

            IShippingAddress shippingInfo;
            this._orderToShippingInfoMap.TryGetValue(orderId, out shippingInfo);

            IEnumerable<IOrderItemInfo> orderItemInfoObjects = new List<IOrderItemInfo>();

            // One date is set 30 days after now and another one hour before now, so these values
            // differ on every call.
            return new OrderInfo(orderId, "Cart ABC", new List<IOrderItemOriginInfo> { new OrderItemOriginInfo() { OriginType = ItemOriginType.Job, OriginName = "Job ABC" } },
                "1.2.1.1", orderId.ToString(), string.Empty, string.Empty, recipientInfo, shippingInfo, null, DateTime.Now.Add(new TimeSpan(30, 0, 0, 0)), orderItemInfoObjects, 0, 0, 0, 0, "$",
                "payment terms 1%...", DateTime.Now.Subtract(new TimeSpan(1, 0, 0)), new DateTime(2013, 9, 9), OrderStatus.Active, null, null, new List<Brand>() { Brand.McMaster }, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Builds a tool-type item of unknown origin whose generated text fields end in the item
        /// id.
        /// </summary>
        private IOrderItemInfo CreateOrderItem(long orderId, long orderItemId)
        {
            // The cast truncates ids above Int32.MaxValue. Ids grow by one per item added, so
            // in practice they stay small.
            int tIndex = (int)orderItemId;
            IOrderItemInfo orderItemInfo = new OrderItemInfo(tIndex, orderId.ToString(), 0, 0, "title_" + tIndex.ToString(), 0, "jobtitle_" + tIndex.ToString(),
                                                            1, null, orderItemId, "name_" + tIndex.ToString(), "catalog_" + tIndex.ToString(),
                                                            "grade_" + tIndex.ToString(), null, 0, 0,null, 0, 0, null,
                                                            OrderItemType.Tool, ItemOriginType.Unknown, null, 0, null, null, null, 0, default(Brand), null);

            return orderItemInfo;
        }
    }
       
}
