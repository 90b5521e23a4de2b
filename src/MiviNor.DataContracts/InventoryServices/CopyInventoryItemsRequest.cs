/*
 * Request that lists InventoryItemInfo items together with the integer UserInventoryId of a target
 * inventory.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class CopyInventoryItemsRequest
    {
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public List<InventoryItemInfo> Items { get; set; }
    }
}
