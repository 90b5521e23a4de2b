/*
 * Shared shape for an inventory item: its numbers, brand, identifiers, owning inventory id, system
 * type and modification time. ItemLocalAvailability exposes it through IInventoryItemInfoBase.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public partial class InventoryItemInfoBase : IInventoryItemInfoBase
    {
        [DataMember]
        public string ItemNumber { get; set; }
        [DataMember]
        public Brand Brand { get; set; }
        /// <summary>
        /// Free-text brand description kept next to the Brand enum value.
        /// </summary>
        [DataMember]
        public string OtherBrandDescription { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// ObjectId is a long, UserInventoryId is an int and DatabaseId is text, so moving a value
        /// between these identifiers needs a conversion.
        /// </summary>
        [DataMember]
        public long ObjectId { get; set; }
        [DataMember]
        public InventorySystemType InventorySystemType { get; set; }
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public DateTime ModifiedUtc { get; set; }
        [DataMember]
        public string DatabaseId { get; set; }
    }
}
