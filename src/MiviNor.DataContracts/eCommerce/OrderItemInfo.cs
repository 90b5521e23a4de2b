namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using Enumerations.Shop;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface;

    /// <summary>
    ///     Represents a OrderItemInfo
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(PriceAndAvailability))]
    public class OrderItemInfo : DatabaseObject, IOrderItemInfo
    {
        /// <summary>
        ///     Gets or sets the order item id.
        /// </summary>
        /// <value>
        ///     The order item id.
        /// </value>
        [DataMember]
        public long OrderItemId { get; set; }

        /// <summary>
        /// The item type is serialized only as this private short, _orderItemType. The
        /// OrderItemType property is not a data member, so this field's name and numeric values
        /// make up the wire contract.
        /// </summary>
        [DataMember]
        private short _orderItemType;

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>
        /// The type of the item.
        /// </value>
        public OrderItemType OrderItemType
        {
            // An unchecked cast from the stored short: unknown numbers come back as raw
            // OrderItemType values, and a record received without this member reads as 0.
            get { return (OrderItemType) _orderItemType; }
            // The enum is narrowed to short; a value beyond the short range would lose its high
            // bits without any error.
            set { _orderItemType = (short) value; }
        }

        /// <summary>
        /// The item origin type travels as this private short under the name _itemOriginType.
        /// ItemOriginType below is not serialized itself.
        /// </summary>
        [DataMember]
        private short _itemOriginType;

        /// <summary>
        /// Gets or sets the type of the item origin.
        /// </summary>
        /// <value>
        /// The type of the item origin.
        /// </value>
        public ItemOriginType ItemOriginType
        {
            // An unchecked cast: a number received with no ItemOriginType member is kept as is,
            // and a missing member reads as 0.
            get { return (ItemOriginType)_itemOriginType; }
            // ItemOriginType values must fit in a short to round-trip through the wire field, or
            // they are truncated silently.
            set { _itemOriginType = (short)value; }
        }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the item row number.
        /// </summary>
        /// <value>
        ///     The item row number.
        /// </value>
        [DataMember]
        public int ItemRowNumber { get; set; }

        /// <summary>
        /// Gets or sets the referenced id.
        /// </summary>
        /// <value>
        /// The referenced id.
        /// </value>
        [DataMember]
        public string ReferencedId { get; set; }

        /// <summary>
        /// Gets or sets the referenced item row number.
        /// </summary>
        /// <value>
        /// The referenced item row number.
        /// </value>
        [DataMember]
        public int ReferencedItemRowNumber { get; set; }

        /// <summary>
        ///     Gets or sets the spare part object identifier.
        /// </summary>
        /// <value>
        /// The spare part object identifier.
        /// </value>
        [DataMember]
        public long SparePartObjectId { get; set; }

        /// <summary>
        /// Gets or sets the spare part image file name.
        /// </summary>
        /// <value>
        /// The spare part image file name.
        /// </value>
        [DataMember]
        public string SparePartImageFileName { get; set; }

        /// <summary>
        ///     Gets or sets the assembly tool item identifier.
        /// </summary>
        /// <value>
        /// The assembly tool item identifier.
        /// </value>
        [DataMember]
        public long AssemblyToolItemId { get; set; }

        /// <summary>
        /// Gets or sets the assembly misc item identifier.
        /// </summary>
        /// <value>
        /// The assembly misc item identifier.
        /// </value>
        [DataMember]
        public long AssemblyMiscItemId { get; set; }

        /// <summary>
        /// Gets or sets the parent node identifier.
        /// </summary>
        /// <value>
        /// The parent node identifier.
        /// </value>
        [DataMember]
        public long ParentNodeId { get; set; }

        /// <summary>
        /// Gets or sets the assembly identifier.
        /// </summary>
        /// <value>
        /// The assembly identifier.
        /// </value>
        [DataMember]
        public long AssemblyId { get; set; }

        /// <summary>
        /// Gets or sets the assembly title.
        /// </summary>
        /// <value>
        /// The assembly title.
        /// </value>
        [DataMember]
        public string AssemblyTitle { get; set; }

        /// <summary>
        /// Gets or sets the job identifier.
        /// </summary>
        /// <value>
        /// The job identifier.
        /// </value>
        [DataMember]
        public long JobId { get; set; }

        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>
        /// The job title.
        /// </value>
        [DataMember]
        public string JobTitle { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [DataMember]
        public double Quantity { get; set; }

        /// <summary>
        /// Gets or sets the part no.
        /// </summary>
        /// <value>
        /// The part no.
        /// </value>
        [DataMember]
        public string PartNo { get; set; }

        /// <summary>
        /// Gets or sets the requested delivery date.
        /// </summary>
        /// <value>
        /// The requested delivery date.
        /// </value>
        [DataMember]
        public DateTime? RequestedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the catalog number.
        /// </summary>
        /// <value>
        /// The catalog number.
        /// </value>
        [DataMember]
        public string CatalogNumber { get; set; }

        /// <summary>
        /// Gets or sets the grade.
        /// </summary>
        /// <value>
        /// The grade.
        /// </value>
        [DataMember]
        public string Grade { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the bom.
        /// </summary>
        /// <value>
        /// The bom.
        /// </value>
        [DataMember]
        public int BOM { get; set; }

        /// <summary>
        /// Gets or sets the price and availability.
        /// </summary>
        /// <value>
        /// The price and availability.
        /// </value>
        [DataMember]
        public IPriceAndAvailability PriceAndAvailability { get; set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>
        /// The total.
        /// </value>
        [DataMember]
        public decimal Total { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        /// <value>
        /// The created by.
        /// </value>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the modified by.
        /// </summary>
        /// <value>
        /// The modified by.
        /// </value>
        [DataMember]
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the messages.
        /// </summary>
        /// <value>
        /// The messages.
        /// </value>
        [DataMember]
        public Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> Messages { get; set; }
        [DataMember] public string OrderItemImageName { get; set; }
        [DataMember] public Enumerations.Enum.Brand Brand { get; set; }
        [DataMember] public string OtherBrandDescription { get; set; }
    }
}
