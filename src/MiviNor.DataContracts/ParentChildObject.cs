/*
 * Adds a serialized parent object id to the members inherited from DatabaseObject.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ParentChildObject : DatabaseObject, IParentChildObject
    {
        [DataMember]
        public long ParentObjId { get; set; }
    }
}
