using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Serializable.Types;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// Predominantly we will be changing this object. The Ids will remain the same as the IProduct interfaces. In addition we have to store some
    /// group information here. This data structure will closely resemble ClientToolProductTree.
    /// 
    /// These changes done here will not break a programmer's use of the ClientFeatureTree interface as the current methods
    /// are still available.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientFeatureTree : ClientTree
    {
        /// <summary>
        /// This value is returned as CurrentVersion, for comparison with the serialized Version
        /// when loading a saved tree.
        /// </summary>
        private const long ClientFeatureTreeVersion = 2;

        /// <summary>
        /// Last time the serialization format of the feature tree changed.
        /// </summary>
        public static DateTime LastFileSerializationFormatChangeUtc
        {
            get { return IFeatureTreeAttributes.LastFileSerializationFormatChangeUtc; }
        }

        /// <summary>
        /// Features can have multiple child branches. Some of the child branches may only differ by their class groups
        /// children of one branch may belong soley to class A while the other branch will have class B children.
        /// </summary>
        [ProtoBuf.ProtoMember(1)] public Dictionary<long, ClientFeatureTreeNode> FeatureIdToTreeNode = new Dictionary<long, ClientFeatureTreeNode>();

        /// <summary>
        /// ObjectId of the Root Feature Tree node.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public long RootNodeId { get; set; }

        /// <summary>
        /// Reference to the root node via a protobuf index number.
        /// </summary>
        [ProtoBuf.ProtoMember(3, AsReference = true)]
        public ClientFeatureTreeNode RootNode { get; set; }

        /// <summary>
        /// The version of the object. Used for implementing node cache through multiple Client DataObject
        /// releases.
        /// </summary>
        public override long CurrentVersion
        {
            get { return ClientFeatureTreeVersion; }
        }

        /// <summary>
        /// Helper method for finding a node on the tree given its display name.
        /// </summary>
        /// <param name="nodeName">The node display name.</param>
        /// <returns>The Tree Node</returns>
        public ClientFeatureTreeNode FindTreeNodeGivenName(string nodeName)
        {

            // SingleOrDefault throws InvalidOperationException when two nodes share the name, and
            // returns null when none match.
            return (from kvp in FeatureIdToTreeNode
                where kvp.Value.NodeName == nodeName
                select kvp.Value).SingleOrDefault();
        }

        /// <summary>
        /// Given an objectId find the nextNode.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public ClientFeatureTreeNode FindTreeNodeGivenObjectId(long nodeId)
        {
            // A missing id yields null rather than throwing.
            ClientFeatureTreeNode result = null;
            if (FeatureIdToTreeNode.ContainsKey(nodeId))
            {
                result = FeatureIdToTreeNode[nodeId];
            }

            return result;
        }
    }
}
