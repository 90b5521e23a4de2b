using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A database object that records the id of its parent.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class ParentChildObject : DatabaseObject, IParentChildObject
    {
        [DataMember]
        public long ParentObjId { get; set; }
    }
}
