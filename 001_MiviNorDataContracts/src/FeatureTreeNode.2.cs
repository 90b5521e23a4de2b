using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// One feature tree node. It inherits SequenceCount and the database object fields.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(EntityIdNamePair))]
    [KnownType(typeof(ObjectIdPair))]
    public class FeatureTreeNode : FeatureTreeNodeSequenceCount, IFeatureTreeNode
    {
        [DataMember]
        public string FeatureClassName { get; set; }
        [DataMember]
        public string FeatureDescription { get; set; }
        [DataMember]
        public int FeatureImageId { get; set; }
        [DataMember]
        public int RuleId { get; set; }
        /// <summary>
        /// Interface-typed entries, resolved to EntityIdNamePair through the KnownType entry.
        /// </summary>
        [DataMember]
        public IEnumerable<IEntityIdNamePair> PropertyIdCalloutPairs { get; set; }
    }
}
