using System.Collections.Generic;


namespace MiviNor.DataContractsInterface
{
    public interface IFeatureTree
    {
        /// <summary>
        /// Id of the top node; every node in Nodes is reached from it.
        /// </summary>
        long RootNodeId { get; set; }
        /// <summary>
        /// Output mapping of superclasses to class object ids.
        /// </summary>
        IEnumerable<IObjectIdPair> SuperclassToClass { get; set; }

        //Data structure used by Opi only
        IEnumerable<IFeatureTreeNode> Nodes { get; set; }
    }
}
