/*
 * Base data contract that carries a single serialized 64-bit ObjectId; many other contracts here
 * inherit it.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DatabaseObject : IDatabaseObject
    {
        [DataMember]
        public long ObjectId { get; set; }
    }
}
