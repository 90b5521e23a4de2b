/*
 * Request payload that carries one InventoryItemInfo and is serialized under the InventoryServices
 * data contract namespace.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class AddInventoryItemRequest
    {
        [DataMember]
        public InventoryItemInfo Item { get; set; }
    }
}
