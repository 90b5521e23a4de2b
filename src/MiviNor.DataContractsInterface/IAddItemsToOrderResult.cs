/*
 * Result of adding items to one order: each kind of source item gets its own map to the new order
 * item id. Spare-part and product maps are further keyed by Brand.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface
{
    public interface IAddItemsToOrderResult
    {
        long OrderId { get; }
        Dictionary<long, long> ToolItemIdToOrderItemId { get; }
        Dictionary<long, long> MiscItemIdToOrderItemId { get; }
        Dictionary<Brand, Dictionary<long, long>> SparePartObjectIdToOrderItemId { get; }
        Dictionary<Brand, Dictionary<long, long>> ProductObjectIdToOrderItemId { get; }
        /// <summary>
        /// Keyed by the inventory item object itself, so lookups depend on how IInventoryItemInfo
        /// implements equality and hashing.
        /// </summary>
        Dictionary<InventoryServices.IInventoryItemInfo, long> InventoryItemToOrderItemId { get; }
        /// <summary>
        /// Tool assemblies that failed are reported as collaboration results, not mapped.
        /// </summary>
        List<ICollaborationServiceResult> FailedForToolAssemblyIds { get; }
        int OrderItemCount { get; }
    }
}
