/*
 * Pairs one inventory item with a list of local availability entries, both typed by interface.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventoryItemInfoBase))]
    [KnownType(typeof(LocalAvailability))]
    public partial class ItemLocalAvailability : IItemLocalAvailability
    {
        /// <summary>
        /// The KnownType attribute for InventoryItemInfoBase lets this interface-typed member carry
        /// that concrete class.
        /// </summary>
        [DataMember]
        public IInventoryItemInfoBase Item { get; set; }
        /// <summary>
        /// LocalAvailability is the concrete element type declared to the serializer for this list.
        /// </summary>
        [DataMember]
        public List<ILocalAvailability> LocalAvailabilities { get; set; }
    }
}
