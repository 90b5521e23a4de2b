/*
 * A tree held flat: root node id, parent-to-child id pairs, the node list and a UTC modification
 * time.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.IndustrySolution
{
    public interface IIndustrySolutionTree
    {
        DateTime LastModifiedUtc { get; set; }
        long RootNodeId { get; set; }
        IEnumerable<IObjectIdPair> ParentToChild { get; set; }
        IEnumerable<IIndustrySolutionTreeNode> Nodes { get; set; }
    }
}
