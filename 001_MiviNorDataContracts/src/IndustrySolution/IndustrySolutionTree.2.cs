using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.IndustrySolution;

namespace MiviNor.DataContracts.IndustrySolution
{
    /// <summary>
    /// The tree is sent flat, as a node list plus parent-to-child id pairs. The receiver rebuilds
    /// the hierarchy starting from RootNodeId.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.IndustrySolution")]
    [KnownType(typeof(ObjectIdPair))]
    [KnownType(typeof(IndustrySolutionTreeNode))]
    public class IndustrySolutionTree : IIndustrySolutionTree
    {
        [DataMember]
        public DateTime LastModifiedUtc { get; set; }
        [DataMember]
        public long RootNodeId { get; set; }
        /// <summary>
        /// Each pair links a parent to a child. The node types must be listed as known types
        /// because the sequences are declared by interface.
        /// </summary>
        [DataMember]
        public IEnumerable<IObjectIdPair> ParentToChild { get; set; }
        [DataMember]
        public IEnumerable<IIndustrySolutionTreeNode> Nodes { get; set; }
    }
}
