/*
 * Identifies a group of related items by brand and group id, with a description, a port number and
 * a sort index.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class RelatedItemsGroupKey : IRelatedItemsGroupKey
    {
        /// <summary>
        /// Brand is serialized as this short field, and the property casts to and from Brand, so
        /// the wire form is a number.
        /// </summary>
        [DataMember] private short _brand;
        public Brand Brand { get { return (Brand)_brand; } set { _brand = (short)value; } }

        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public string GroupDescription { get; set; }

        [DataMember]
        public short PortNumber { get; set; }

        [DataMember]
        public int SortOrderIndex { get; set; }
    }
}
