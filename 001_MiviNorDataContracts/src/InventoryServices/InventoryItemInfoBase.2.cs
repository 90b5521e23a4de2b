using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.InventoryServices
{
    /// <summary>
    /// Base contract for inventory items. Subclasses extend it, so members added here appear in
    /// every derived item on the wire.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventoryItemInfoBase : IInventoryItemInfoBase
    {
        [DataMember]
        public string ItemNumber { get; set; }
        [DataMember]
        public Brand Brand { get; set; }
        /// <summary>
        /// Identifies the item together with Brand. The request types key their object ids by
        /// brand.
        /// </summary>
        [DataMember]
        public long ObjectId { get; set; }
        [DataMember]
        public bool DisplayInWorkshop { get; set; }
        [DataMember]
        public InventorySystemType InventorySystemType { get; set; }
    }
}
