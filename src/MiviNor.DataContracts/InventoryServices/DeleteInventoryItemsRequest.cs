/*
 * Request whose only member is the list of InventoryItemInfo records it carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class DeleteInventoryItemsRequest
    {
        [DataMember]
        public List<InventoryItemInfo> InventoryItems { get; set; }
    }
}
