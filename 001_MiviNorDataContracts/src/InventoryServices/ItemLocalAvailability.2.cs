using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// Both the item and the availability entries are typed by interface, so the concrete types
    /// must be declared here for deserialization.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventoryItemInfo))]
    [KnownType(typeof(LocalAvailability))]
    public class ItemLocalAvailability : IItemLocalAvailability
    {
        [DataMember]
        public IInventoryItemInfo Item { get; set; }
        [DataMember]
        public List<ILocalAvailability> LocalAvailabilities { get; set; }
    }
}
