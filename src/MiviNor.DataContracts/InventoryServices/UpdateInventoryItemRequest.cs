using System.Runtime.Serialization;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// The item to update with its new quantity and customer part number.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class UpdateInventoryItemRequest
    {
        [DataMember]
        public InventoryItemInfo Item { get; set; }

        [DataMember]
        public string Quantity { get; set; }

        [DataMember]
        public string CustomerPartNumber { get; set; }
    }
}
