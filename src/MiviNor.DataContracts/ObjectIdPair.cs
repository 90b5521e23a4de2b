/*
 * Serializable pair of object ids with a fixed member order, FirstId before SecondId, used for
 * ToolProductTree's parent-to-child links.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ObjectIdPair : IObjectIdPair
    {
        [DataMember(Order = 1)]
        public long FirstId { get; set; }

        [DataMember(Order = 2)]
        public long SecondId { get; set; }
    }
}
