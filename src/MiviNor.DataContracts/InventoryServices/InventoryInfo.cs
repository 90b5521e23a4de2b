/*
 * Serializable record of one user inventory that nests a description of its inventory system.
 * KnownType on InventorySystemInfo lets the serializer rebuild the interface-typed
 * InventorySystemInfo member.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    [KnownType(typeof(InventorySystemInfo))]
    public class InventoryInfo : IInventoryInfo
    {
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public IInventorySystemInfo InventorySystemInfo { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserToken { get; set; }
        [DataMember]
        public string InstallPath { get; set; }
        [DataMember]
        public string ExePath { get; set; }
        /// <summary>
        /// Nullable, so an absent value stays null rather than becoming false; IsValid and Priority
        /// below work the same way.
        /// </summary>
        [DataMember]
        public bool? DisplayItemsInWorkshop { get; set; }
        [DataMember] public string InventoryName { get; set; }
        [DataMember] public bool? IsValid { get; set; }
        [DataMember] public int? Priority { get; set; }
        /// <summary>
        /// Non-nullable, so if it is never set it serializes as false, and ModifiedUtc as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember] public bool IsDeletable { get; set; }
        [DataMember] public System.DateTime ModifiedUtc { get; set; }
    }
}
