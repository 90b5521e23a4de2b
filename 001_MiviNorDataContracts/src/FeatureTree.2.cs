using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// A flat feature tree: nodes are sent as a list with class links, and RootNodeId marks where
    /// traversal starts.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    [KnownType(typeof(ObjectIdPair))]
    [KnownType(typeof(FeatureTreeNode))]
    public class FeatureTree : IFeatureTree
    {
        [DataMember]
        public long RootNodeId { get; set; }
        /// <summary>
        /// Declared as an interface sequence; the KnownType entries above let the serializer create
        /// ObjectIdPair items for it.
        /// </summary>
        [DataMember]
        public IEnumerable<IObjectIdPair> SuperclassToClass { get; set; }
        [DataMember]
        public IEnumerable<IFeatureTreeNode> Nodes { get; set; }
    }
}
