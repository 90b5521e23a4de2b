using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A long identifier paired with a display name, used for property/callout pairs in feature
    /// tree nodes.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class EntityIdNamePair : IEntityIdNamePair
    {
        [DataMember]
        public long EntityId { get; set; }
        [DataMember]
        public string EntityName { get; set; }
    }
}
