/*
 * One order line: item type and origin, its row number and any referenced row, links to spare
 * part, assembly and job, quantity and part number, product details, price and availability, and
 * messages grouped by level.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IOrderItemInfo : IDatabaseObject
    {
        long OrderItemId { get; set; } 
        OrderItemType OrderItemType { get; set; }
        string OrderItemImageName { get; set; }
        ItemOriginType ItemOriginType { get; }
        /// <summary>
        /// Matches the ItemRowNumber that IPriceAndAvailability carries, which lets a price answer
        /// be matched back to its line.
        /// </summary>
        int ItemRowNumber { get; }
        string ReferencedId { get; }
        int ReferencedItemRowNumber { get; }
        long SparePartObjectId { get; set; }
        string SparePartImageFileName { get; }
        long AssemblyToolItemId { get; }
        long AssemblyMiscItemId { get; }
        long ParentNodeId { get; }
        long AssemblyId { get; }
        string AssemblyTitle { get; }
        long JobId { get; }
        string JobTitle { get; }
        /// <summary>
        /// A double, like RequestedQuantity in IPriceAndAvailability, whereas MinOrderQuantity
        /// there is an int.
        /// </summary>
        double Quantity { get; set; }
        string PartNo { get; set; }
        DateTime? RequestedDeliveryDate { get; }
        string Name { get; }
        Brand Brand { get; }
        string OtherBrandDescription { get; }
        string OrderNumber { get; }
        string CatalogNumber { get; }
        string Grade { get; }
        string Description { get; }
        /// <summary>
        /// Settable, while Total below is read-only; nothing in this contract ties Total to the
        /// price held here.
        /// </summary>
        IPriceAndAvailability PriceAndAvailability { get; set; }
        decimal Total { get; }
        int BOM { get; }
        string CreatedBy { get; }
        string ModifiedBy { get; }
        /// <summary>
        /// Each message level maps to a list of messages, so one line can carry several messages
        /// per level.
        /// </summary>
        Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> Messages { get; }
    }
}
