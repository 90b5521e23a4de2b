/*
 * Client-side subclass of the data-contract OrderItemInfo that adds only a constructor. The
 * constructor copies each of its thirty arguments into the matching inherited property, so a line
 * item can be created in one expression instead of setting its properties one by one.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Data.eCommerce
{
    /// <summary>
    /// Order line item built on the client from all its values at once.
    /// </summary>
    public class OrderItemInfo : DataContracts.eCommerce.OrderItemInfo
    {
        /// <summary>
        /// Arguments are assigned in order without checks, so nulls, zero ids or negative
        /// quantities are stored as given. Several neighbouring parameters are plain long ids, so
        /// swapping two of them still compiles.
        /// </summary>
        public OrderItemInfo(int itemRowNumber, string orderNumber, long assemblyToolItemId, long assemblyId, string assemblyTitle, long jobId,
            string jobTitle, double quantity, DateTime? requestedDeliveryDate, long orderItemId, string name, string catalogNumber, string grade,
            IPriceAndAvailability priceAndAvailability, decimal total, int bom, string description, long parentNodeId, long sparePartObjectId,
            string sparePartImageFileName, OrderItemType orderItemType, ItemOriginType itemOriginType, string partNo, long assemblyMiscItemId,
            string createdBy, string modifiedBy, Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> messages, long objectId, Brand brand,
            string otherBrandDescription)
        {
            ItemRowNumber = itemRowNumber;
            OrderNumber = orderNumber;
            AssemblyToolItemId = assemblyToolItemId;
            AssemblyId = assemblyId;
            AssemblyTitle = assemblyTitle;
            JobId = jobId;
            JobTitle = jobTitle;
            // Quantity is a double, so fractional amounts such as 2.5 are kept.
            Quantity = quantity;
            RequestedDeliveryDate = requestedDeliveryDate;
            OrderItemId = orderItemId;
            Name = name;
            CatalogNumber = catalogNumber;
            Grade = grade;
            PriceAndAvailability = priceAndAvailability;
            // Total is taken as passed, not derived from Quantity and PriceAndAvailability.
            Total = total;
            BOM = bom;
            Description = description;
            ParentNodeId = parentNodeId;
            SparePartObjectId = sparePartObjectId;
            SparePartImageFileName = sparePartImageFileName;
            OrderItemType = orderItemType;
            ItemOriginType = itemOriginType;
            PartNo = partNo;
            AssemblyMiscItemId = assemblyMiscItemId;
            CreatedBy = createdBy;
            ModifiedBy = modifiedBy;
            // The messages dictionary is stored by reference, so later changes by the caller show
            // through Messages.
            Messages = messages;
            ObjectId = objectId;
            Brand = brand;
            OtherBrandDescription = otherBrandDescription;
        }
    }
}
