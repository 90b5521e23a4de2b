/*
 * Builds in-memory order line items that remember the order they belong to, plus a list of catalog
 * object ids. Every instance comes out of the nested builder, whose Build call is the sole caller
 * of the private constructor. Each static factory creates a fresh builder, chains setters for one
 * kind of line (tool item, spare part, catalog item, misc item, or a copy of an existing item) and
 * returns Build's result. The builder only holds values, so any field a factory skips reaches the
 * constructor as its type's default: zero, null, or the enum's default. Most fields are passed on
 * to the base class constructor; the owner, the catalog object ids and the image name are kept on
 * this class.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.eCommerce;
using System;
using System.Collections.Generic;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Data.eCommerce
{
    /// <summary>
    /// Adds the owning order, a writable total price and catalog object ids on top of the base line
    /// item. The constructor is private, so outside code creates instances through the factories or
    /// the builder.
    /// </summary>
    public class OrderItemInfoExtended : OrderItemInfo, IOrderItemInfoExtended
    {
        /// <summary>
        /// Set once in the constructor from the builder's owner; it stays null if SetOwner was
        /// never called on that builder.
        /// </summary>
        public IOrder Owner { get; private set; }
        /// <summary>
        /// Not a constructor parameter and not held by the builder, so every new instance starts at
        /// 0 until a caller assigns it. This includes items copied from an existing item, whatever
        /// total price the source had.
        /// </summary>
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// Holds the very list passed to SetCatalogItemObjectIds, so later changes the caller makes
        /// to that list show through here. Null for every factory except the catalog one.
        /// </summary>
        public List<long> CatalogItemObjectIds { get; private set; }

        /// <summary>
        /// The parameter order here differs from the base constructor's. Brand and other-brand
        /// description come first here but last in the base call, and the catalog object ids and
        /// image name are taken off before the rest is passed on. Many neighbouring parameters
        /// share a type (long, string), so a swapped argument still compiles and quietly stores a
        /// value in the wrong field; Build must follow this order exactly.
        /// </summary>
        private OrderItemInfoExtended(
            IOrder ownerOrder,
            Brand brand,
            string otherBrandDescription,
            int itemRowNumber,
            string orderNumber,
            long assemblyToolItemId,
            long assemblyId,
            string assemblyTitle,
            long jobId,
            string jobTitle,
            double quantity,
            DateTime? requestedDeliveryDate,
            long orderItemId,
            string name,
            string catalogNumber,
            string grade,
            DataContractsInterface.eCommerce.IPriceAndAvailability priceAndAvailability,
            decimal total,
            int bom,
            string description,
            long parentNodeId,
            long sparePartObjectId,
            string sparePartImageFileName,
            OrderItemType orderItemType,
            ItemOriginType itemOriginType,
            string partNo,
            long assemblyMiscItemId,
            string createdBy,
            string modifiedBy,
            List<long> catalogItemObjectIds,
            Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> messages,
            long objectId,
            string orderItemImageName) :
            base(
                itemRowNumber,
                orderNumber,
                assemblyToolItemId,
                assemblyId,
                assemblyTitle,
                jobId,
                jobTitle,
                quantity,
                requestedDeliveryDate,
                orderItemId,
                name,
                catalogNumber,
                grade,
                priceAndAvailability,
                total,
                bom,
                description,
                parentNodeId,
                sparePartObjectId,
                sparePartImageFileName,
                orderItemType,
                itemOriginType,
                partNo,
                assemblyMiscItemId,
                createdBy,
                modifiedBy,
                messages,
                objectId,
                brand,
                otherBrandDescription)
        {
            Owner = ownerOrder;
            CatalogItemObjectIds = catalogItemObjectIds;
            // The image name is not a base constructor parameter, so it is assigned after the base
            // constructor has run, through the inherited property.
            OrderItemImageName = orderItemImageName;
        }

        /// <summary>
        /// Creates a tool item line stamped with the current local time as its requested delivery
        /// date. Order item type is not set, so it keeps the enum default; quantity stays 0 and
        /// assembly id and title stay 0 and null. Example: calling with only an owner, tool id 42
        /// and a brand gives origin default(ItemOriginType), order item id 0 and a null other-brand
        /// description.
        /// </summary>
        public static OrderItemInfoExtended CreateOrderItemInfoExtended(IOrder ownerOrder, 
            long assemblyToolItemId,
            Brand brand,
            string otherBrandDescription = null,
            ItemOriginType originType = default(ItemOriginType),
            long orderItemId = 0)
        {
            // A new builder on each call, so no values carry over from an earlier factory call.
            var builder = new OrderItemInfoBuilder();
            builder.SetOwner(ownerOrder).
                SetAssemblyToolItemId(assemblyToolItemId).
                SetRequestedDeliveryDate(DateTime.Now).
                SetItemOriginType(originType).
                SetBrand(brand).
                SetOrderItemId(orderItemId).
                SetOtherBrandDescription(otherBrandDescription);
            return builder.Build();
        }

        /// <summary>
        /// Same as the shorter tool item factory but also records the assembly id and title. Order
        /// item id and other-brand description cannot be passed here and remain 0 and null.
        /// </summary>
        public static OrderItemInfoExtended CreateOrderItemInfoExtended(IOrder ownerOrder, long assemblyToolItemId, long assemblyId, string assemblyTitle, ItemOriginType itemOrigin, Brand brand)
        {
            var builder = new OrderItemInfoBuilder();
            builder.SetOwner(ownerOrder).
                SetAssemblyToolItemId(assemblyToolItemId).
                SetAssemblyId(assemblyId).
                SetAssemblyTitle(assemblyTitle).
                SetRequestedDeliveryDate(DateTime.Now).
                SetBrand(brand).
                SetItemOriginType(itemOrigin);
            return builder.Build();
        }

        /// <summary>
        /// Copies an existing item into a new extended item under the given owner and brand. The
        /// brand and the other-brand description come from the arguments, not the source
        /// item. Catalog object ids, created-by and modified-by are not copied, so they end up
        /// null. The price object and the messages dictionary are shared by reference with the
        /// source, not cloned.
        /// </summary>
        public static IOrderItemInfoExtended CreateOrderItemInfoExtended(
            DataContractsInterface.eCommerce.IOrderItemInfo orderItemInfo,
            IOrder ownerOrder, 
            Brand brand,
            string otherBrandDescription)
        {
            var builder = new OrderItemInfoBuilder();
            // The setters run in one chain, and since each one only
            // stores a field, their order does not matter.
            builder.SetOwner(ownerOrder).SetBrand(brand).SetItemRowNumber(orderItemInfo.ItemRowNumber).SetOrderNumber(orderItemInfo.OrderNumber).
                    SetAssemblyToolItemId(orderItemInfo.AssemblyToolItemId).SetAssemblyId(orderItemInfo.AssemblyId).SetAssemblyTitle(orderItemInfo.AssemblyTitle).
                    SetQuantity(orderItemInfo.Quantity).SetRequestedDeliveryDate(orderItemInfo.RequestedDeliveryDate).SetOrderItemId(orderItemInfo.OrderItemId).
                    SetName(orderItemInfo.Name).SetCatalogNumber(orderItemInfo.CatalogNumber).SetGrade(orderItemInfo.Grade).
                    SetPriceAndAvailability(orderItemInfo.PriceAndAvailability).SetTotal(orderItemInfo.Total).SetBOM(orderItemInfo.BOM).
                    SetDescription(orderItemInfo.Description).SetParentNodeId(orderItemInfo.ParentNodeId).SetSparePartObjectId(orderItemInfo.SparePartObjectId).
                    SetSparePartImageFileName(orderItemInfo.SparePartImageFileName).SetOrderItemType(orderItemInfo.OrderItemType).
                    SetItemOriginType(orderItemInfo.ItemOriginType).SetPartNo(orderItemInfo.PartNo).SetAssemblyMiscItemId(orderItemInfo.AssemblyMiscItemId).
                    SetJobId(orderItemInfo.JobId).SetJobTitle(orderItemInfo.JobTitle).SetMessages(orderItemInfo.Messages).SetObjectId(orderItemInfo.ObjectId).
                    SetOrderItemImageName(orderItemInfo.OrderItemImageName).SetOtherBrandDescription(otherBrandDescription);
            return builder.Build();
        }

        /// <summary>
        /// Creates a spare part line with its type fixed to SparePart. Unlike the tool item
        /// factories it sets no requested delivery date, so that stays null. Quantity, image file
        /// name and order item id keep their defaults.
        /// </summary>
        public static OrderItemInfoExtended CreateSparePartOrderItemInfo(IOrder ownerOrder, long sparePartObjectId, long assemblyId, string assemblyTitle, ItemOriginType itemOrigin, Brand brand)
        {
            var builder = new OrderItemInfoBuilder();
            builder.SetOwner(ownerOrder).SetSparePartObjectId(sparePartObjectId).SetOrderItemType(OrderItemType.SparePart).
                SetAssemblyId(assemblyId).SetAssemblyTitle(assemblyTitle).SetBrand( brand).SetItemOriginType(itemOrigin);
            return builder.Build();
        }

        /// <summary>
        /// Creates a catalog item line that keeps the caller's list of object ids by reference
        /// rather than copying it. No assembly, delivery date or quantity is set, so they stay at
        /// their defaults.
        /// </summary>
        public static OrderItemInfoExtended CreateCatalogOrderItemInfo(IOrder ownerOrder, List<long> objectIds, ItemOriginType itemOrigin, Brand brand)
        {
            var builder = new OrderItemInfoBuilder();
            builder.SetOwner(ownerOrder).SetOrderItemType(OrderItemType.CatalogItem).SetBrand(brand).SetItemOriginType(itemOrigin).SetCatalogItemObjectIds(objectIds);
            return builder.Build();
        }

        /// <summary>
        /// Creates a misc line with its type fixed to Misc, storing the misc item id in the
        /// assembly misc item id slot. As with the spare part factory, the requested delivery date
        /// stays null.
        /// </summary>
        public static OrderItemInfoExtended CreateMiscOrderItemInfo(IOrder ownerOrder, long miscItemId, long assemblyId, string assemblyTitle, ItemOriginType itemOrigin, Brand brand)
        {
            var builder = new OrderItemInfoBuilder();
            builder.SetOwner(ownerOrder).SetAssemblyMiscItemId(miscItemId).SetOrderItemType(OrderItemType.Misc).SetAssemblyId(assemblyId).SetAssemblyTitle(assemblyTitle).
                SetBrand(brand).SetItemOriginType(itemOrigin);
            return builder.Build();
        }

        /// <summary>
        /// Mutable holder for every value the private constructor needs. Each setter overwrites one
        /// field and returns the same builder so calls chain; calling a setter twice keeps the last
        /// value. Build does not reset the fields, so one builder can produce several items, which
        /// then share any list, dictionary or price object it holds.
        /// </summary>
        public class OrderItemInfoBuilder
        {
            /// <summary>
            /// Null until SetOwner is called; every factory in this class sets it first in its
            /// chain.
            /// </summary>
            private IOrder _owner;
            private Brand _brand;
            /// <summary>
            /// Both stay 0 unless set. Among the factories, the short tool item factory and the
            /// copy factory set the order item id, and only the copy factory sets the object id.
            /// </summary>
            private long _orderItemId, _objectId;
            private OrderItemType _orderItemType;
            private ItemOriginType _itemOriginType;
            private int _itemRowNumber;
            private string _referencedId;
            private int _referencedItemRowNumber;
            private long _sparePartObjectId;
            private string _sparePartImageFileName;
            private long _assemblyToolItemId, _assemblyMiscItemId, _parentNodeId,
                _assemblyId;
            private string _assemblyTitle;
            private long _jobId;
            private string _jobTitle;
            private double _quantity;
            private string _partNo;
            /// <summary>
            /// Nullable, so items from the spare part, catalog and misc factories reach the
            /// constructor with no delivery date. The tool item factories put DateTime.Now here,
            /// and the copy factory puts the source item's date.
            /// </summary>
            private DateTime? _requestedDeliveryDate;
            private string _name;
            private string _orderNumber;
            private string _catalogNumber;
            private string _grade;
            private string _description;
            private DataContractsInterface.eCommerce.IPriceAndAvailability _priceAndAvailability;
            private decimal _total;
            private int _bom;
            private string _createdBy;
            private string _modifiedBy;
            /// <summary>
            /// Only the catalog factory sets this; on every other path the built item's
            /// CatalogItemObjectIds is null.
            /// </summary>
            private List<long> _catalogItemObjectIds;
            /// <summary>
            /// Only the copy factory sets this; the other factories leave it null when it is handed
            /// to the base constructor.
            /// </summary>
            private Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> _messages;
            private string _orderItemImageName;
            private string _otherBrandDescription;

            public OrderItemInfoBuilder SetOwner(IOrder order)
            {
                this._owner = order;
                return this;
            }

            public OrderItemInfoBuilder SetBrand(Brand brand)
            {
                this._brand = brand;
                return this;
            }

            public OrderItemInfoBuilder SetOtherBrandDescription(string otherBrandDescription)
            {
                this._otherBrandDescription = otherBrandDescription;
                return this;
            }

            public OrderItemInfoBuilder SetOrderItemId(long orderItemId)
            {
                this._orderItemId = orderItemId;
                return this;
            }

            public OrderItemInfoBuilder SetOrderItemType(OrderItemType orderItemType)
            {
                this._orderItemType = orderItemType;
                return this;
            }

            public OrderItemInfoBuilder SetItemOriginType(ItemOriginType itemOriginType)
            {
                this._itemOriginType = itemOriginType;
                return this;
            }

            public OrderItemInfoBuilder SetItemRowNumber(int itemRowNumber)
            {
                this._itemRowNumber = itemRowNumber;
                return this;
            }

            public OrderItemInfoBuilder SetReferencedId(string referencedId)
            {
                this._referencedId = referencedId;
                return this;
            }

            public OrderItemInfoBuilder SetReferencedItemRowNumber(int referencedItemRowNumber)
            {
                this._referencedItemRowNumber = referencedItemRowNumber;
                return this;
            }

            public OrderItemInfoBuilder SetSparePartObjectId(long sparePartObjectId)
            {
                this._sparePartObjectId = sparePartObjectId;
                return this;
            }

            public OrderItemInfoBuilder SetSparePartImageFileName(string sparePartImageFileName)
            {
                this._sparePartImageFileName = sparePartImageFileName;
                return this;
            }

            public OrderItemInfoBuilder SetAssemblyToolItemId(long assemblyToolItemId)
            {
                this._assemblyToolItemId = assemblyToolItemId;
                return this;
            }

            public OrderItemInfoBuilder SetAssemblyMiscItemId(long assemblyMiscItemId)
            {
                this._assemblyMiscItemId = assemblyMiscItemId;
                return this;
            }

            public OrderItemInfoBuilder SetParentNodeId(long parentNodeId)
            {
                this._parentNodeId = parentNodeId;
                return this;
            }

            public OrderItemInfoBuilder SetAssemblyId(long assemblyId)
            {
                this._assemblyId = assemblyId;
                return this;
            }

            public OrderItemInfoBuilder SetAssemblyTitle(string assemblyTitle)
            {
                this._assemblyTitle = assemblyTitle;
                return this;
            }

            public OrderItemInfoBuilder SetJobId(long jobId)
            {
                this._jobId = jobId;
                return this;
            }

            public OrderItemInfoBuilder SetJobTitle(string jobTitle)
            {
                this._jobTitle = jobTitle;
                return this;
            }

            public OrderItemInfoBuilder SetQuantity(double quantity)
            {
                this._quantity = quantity;
                return this;
            }

            public OrderItemInfoBuilder SetPartNo(string partNo)
            {
                this._partNo = partNo;
                return this;
            }

            /// <summary>
            /// Accepts null, which clears a date set earlier in the chain.
            /// </summary>
            public OrderItemInfoBuilder SetRequestedDeliveryDate(DateTime? requestedDeliveryDate)
            {
                this._requestedDeliveryDate = requestedDeliveryDate;
                return this;
            }

            public OrderItemInfoBuilder SetName(string name)
            {
                this._name = name;
                return this;
            }

            public OrderItemInfoBuilder SetOrderNumber(string orderNumber)
            {
                this._orderNumber = orderNumber;
                return this;
            }

            public OrderItemInfoBuilder SetCatalogNumber(string catalogNumber)
            {
                this._catalogNumber = catalogNumber;
                return this;
            }

            public OrderItemInfoBuilder SetGrade(string grade)
            {
                this._grade = grade;
                return this;
            }

            public OrderItemInfoBuilder SetDescription(string description)
            {
                this._description = description;
                return this;
            }

            public OrderItemInfoBuilder SetPriceAndAvailability(DataContractsInterface.eCommerce.IPriceAndAvailability priceAndAvailability)
            {
                this._priceAndAvailability = priceAndAvailability;
                return this;
            }

            public OrderItemInfoBuilder SetTotal(decimal total)
            {
                this._total = total;
                return this;
            }

            public OrderItemInfoBuilder SetBOM(int bom)
            {
                this._bom = bom;
                return this;
            }

            public OrderItemInfoBuilder SetCreatedBy(string createdBy)
            {
                this._createdBy = createdBy;
                return this;
            }

            public OrderItemInfoBuilder SetModifiedBy(string modifiedBy)
            {
                this._modifiedBy = modifiedBy;
                return this;
            }

            /// <summary>
            /// Stores the reference itself; the builder and every item built from it afterwards
            /// point at the same list.
            /// </summary>
            public OrderItemInfoBuilder SetCatalogItemObjectIds(List<long> objectIds)
            {
                this._catalogItemObjectIds = objectIds;
                return this;
            }

            /// <summary>
            /// Stores the dictionary reference, which Build passes as is to the base constructor.
            /// </summary>
            public OrderItemInfoBuilder SetMessages(Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> messages)
            {
                this._messages = messages;
                return this;
            }

            public OrderItemInfoBuilder SetObjectId(long objectId)
            {
                this._objectId = objectId;
                return this;
            }

            public OrderItemInfoBuilder SetOrderItemImageName(string orderItemImageName)
            {
                this._orderItemImageName = orderItemImageName;
                return this;
            }
            /// <summary>
            /// Passes each stored field in the private constructor's parameter order. Values that
            /// were never set arrive as defaults. For example, a builder given only an owner and a
            /// brand yields an item with order item id 0, quantity 0, a null name and a null
            /// delivery date. Each call creates a new instance from the current fields.
            /// </summary>
            public OrderItemInfoExtended Build()
            {
                return new OrderItemInfoExtended(
                    this._owner,
                    this._brand,
                    this._otherBrandDescription,
                    this._itemRowNumber,
                    this._orderNumber,
                    this._assemblyToolItemId,
                    this._assemblyId,
                    this._assemblyTitle,
                    this._jobId,
                    this._jobTitle,
                    this._quantity,
                    this._requestedDeliveryDate,
                    this._orderItemId,
                    this._name,
                    this._catalogNumber,
                    this._grade,
                    this._priceAndAvailability,
                    this._total,
                    this._bom,
                    this._description,
                    this._parentNodeId,
                    this._sparePartObjectId,
                    this._sparePartImageFileName,
                    this._orderItemType,
                    this._itemOriginType,
                    this._partNo,
                    this._assemblyMiscItemId,
                    this._createdBy,
                    this._modifiedBy,
                    this._catalogItemObjectIds,
                    this._messages,
                    this._objectId,
                    this._orderItemImageName);
            }
        }
    }
}
