using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// Adds database and order identifiers to the base item. It is sent wherever IInventoryItemInfo
    /// is expected.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventoryItemInfo : InventoryItemInfoBase, IInventoryItemInfo
    {
        [DataMember]
        public string DatabaseId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
