/*
 * Web-facing record that describes one user inventory. DataContractSerializer writes each member
 * marked DataMember under the InventoryServices namespace.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventoryInfoWeb
    {
        [DataMember]
        public int UserInventoryId { get; set; }
        [DataMember]
        public InventorySystemInfo InventorySystemInfo { get; set; }
        [DataMember]
        public string InventoryName { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserToken { get; set; }
        [DataMember]
        public string InstallPath { get; set; }
        [DataMember]
        public string ExePath { get; set; }
        /// <summary>
        /// These three members are nullable so a sender can leave them unset. An unset value
        /// arrives as null rather than as false or zero.
        /// </summary>
        [DataMember]
        public bool? DisplayItemsInWorkshop { get; set; }
        [DataMember]
        public bool? IsValid { get; set; }
        [DataMember]
        public int? Priority { get; set; }
        /// <summary>
        /// Non-nullable, so a payload without this member deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ModifiedUtc { get; set; }
        /// <summary>
        /// The true initializer applies only when code constructs the object.
        /// DataContractSerializer skips initializers, so a payload without this member deserializes
        /// as false.
        /// </summary>
        [DataMember]
        public bool IsDeletable { get; set; } = true;
    }
}
