/*
 * Carries the outcome of adding items to an order: the order id and title, an overall
 * OrderOperationResult, the number of order items, and, for each kind of source item, a map from
 * the source id to the order item id it produced. The KnownType attributes tell the serializer
 * which concrete classes may appear in the interface-typed members, here
 * CollaborationServiceResult and InventoryItemInfo.
 */
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(CollaborationServiceResult))]
    [KnownType(typeof(InventoryItemInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class AddItemsToOrderResult : IAddItemsToOrderResult
    {
        [DataMember]
        public long OrderId { get; set; }

        [DataMember]
        public string OrderTitle { get; set; }

        [DataMember]
        public OrderOperationResult OperationResult { get; set; }

        [DataMember]
        public Dictionary<long, long> ToolItemIdToOrderItemId { get; set; }

        [DataMember]
        public Dictionary<long, long> MiscItemIdToOrderItemId { get; set; }

        /// <summary>
        /// Two-level map: the outer key is the Brand and the inner map links that brand's object
        /// ids to order item ids.
        /// </summary>
        [DataMember]
        public Dictionary<Brand, Dictionary<long, long>> SparePartObjectIdToOrderItemId { get; set; }

        [DataMember]
        public Dictionary<Brand, Dictionary<long, long>> ProductObjectIdToOrderItemId { get; set; }

        /// <summary>
        /// The keys are item info objects rather than ids, so a lookup in this map depends on how
        /// the key type defines equality.
        /// </summary>
        [DataMember]
        public Dictionary<IInventoryItemInfo, long> InventoryItemToOrderItemId { get; set; }

        /// <summary>
        /// Collaboration results for the tool assemblies whose items could not be added.
        /// </summary>
        [DataMember]
        public List<ICollaborationServiceResult> FailedForToolAssemblyIds { get; set; }

        [DataMember]
        public int OrderItemCount { get; set; }
    }
}
