using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Identifies a group of related items by id, description and port.
    /// </summary>
    [DataContract(Namespace = Finals.Namespace)]
    public class RelatedItemsGroupKey : IRelatedItemsGroupKey
    {
        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public string GroupDescription { get; set; }

        [DataMember]
        public int PortNumber { get; set; }
    }
}
