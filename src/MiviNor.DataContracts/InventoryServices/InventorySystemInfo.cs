/*
 * Describes one inventory system. Its type is serialized through the private short field, and the
 * public Type property casts that field to and from InventorySystemType.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.InventoryServices
{
    [DataContract(Namespace = "MiviNor.DataContracts.InventoryServices")]
    public class InventorySystemInfo : IInventorySystemInfo
    {
        [DataMember]
        public int InventorySystemId { get; set; }
        [DataMember]
        private short _type;
        /// <summary>
        /// Not a data member itself, so only _type is written; any stored short casts back, even
        /// one no enum member names.
        /// </summary>
        public InventorySystemType Type
        {
            get { return (InventorySystemType)_type; }
            set { _type = (short)value; }
        }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsEnabled { get; set; }
        [DataMember] public bool IsReadOnly { get; set; }
        [DataMember] public bool IsAvailabilityOnly { get; set; }
    }
}
