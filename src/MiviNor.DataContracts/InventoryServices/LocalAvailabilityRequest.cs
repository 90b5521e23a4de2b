/*
 * Carries a local availability query: the user inventory, the items and product infos to check,
 * object identifiers, the inventory system and a query context, all serialized as data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// Items are typed by interface, so InventoryItemInfo must be declared for them to deserialize.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventoryItemInfo))]
    public class LocalAvailabilityRequest : ILocalAvailabilityRequest
    {
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public List<IInventoryItemInfo> Items { get; set; }
        /// <summary>
        /// Declared as the concrete class rather than IInventorySystemInfo, so this member needs no
        /// known-type registration.
        /// </summary>
        [DataMember]
        public InventorySystemInfo InventorySystemInfo { get; set; }
        [DataMember]
        public List<ToolProductInfo> ProductInfos { get; set; }
        [DataMember]
        public List<long> ObjectIds { get; set; }
        [DataMember]
        public QueryContextFields QueryContext { get; set; }
    }
}
