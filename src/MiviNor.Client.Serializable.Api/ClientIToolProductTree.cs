using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// Even though the concept of a Feature Tree and a Product Tree are extremely similar we will
    /// keep the two types separated from the beginning.
    /// </summary>
    /// <remarks>
    /// If MiviNor business makes public the current LastModifiedOnUtc then we can optimize
    /// the loading of information we serialize to disk or remote storage.
    /// </remarks>
    [ProtoBuf.ProtoContract]
    public class ClientIToolProductTree : ClientTree
    {
        /// <summary>
        /// This value is returned as CurrentVersion and compared with the serialized Version to
        /// detect stale saved trees.
        /// </summary>
        private const long ClientIToolProductTreeVersion = 3;

        /// <summary>
        /// Last time we change auxiliary data in the IToolProductTree we need to alert all Grip Pad Clients
        /// to update their cached trees. This date time is driven off of the last manual deployment (DLL)
        /// of the data into the MiviNor production DB.
        /// </summary>
        public static DateTime LastFileSerializationFormatChangeUtc
        {
            get { return IToolProductTreeAttributes.LastFileSerializationFormatChangeUtc; }
        }

        /// <summary>
        /// The real time the tree was last altered for any reason IF we can overcome
        /// issues with the impact when that value is changed.
        /// </summary>
        [ProtoBuf.ProtoMember(1)] public DateTime LastModifiedUtc { get; set; }

        /// <summary>
        /// Since we cannot serialize the ProductTree we identify the top ProductTree Node (Root) with an Id.
        /// </summary>
        [ProtoBuf.ProtoMember(2)] public long RootNodeId { get; set; }

        /// <summary>
        /// Some of the Biggy structures like the ProductTree have multiple roots that we need to explore
        /// at times so we store that second property in this ClientIProductTree.
        /// </summary>
        public long SecondaryRootNodeId { get; set; }

        /// <summary>
        /// Reference to the root node via a protobuf index number.
        /// </summary>
        [ProtoBuf.ProtoMember(3, AsReference = true)]
        public ClientToolProductTreeNode RootNode { get; set; }

        /// <summary>
        /// Nodes that are not connected to the tree yet, e.g. replenishment nodes.
        /// </summary>
        [ProtoBuf.ProtoMember(4, AsReference = true)]
        public List<ClientToolProductTreeNode> NonTreeNodes { get; set; }

        /// <summary>
        /// Any time you query the tree for a node then pass the ObjectId into this dictionary to retrieve the TreeNode.
        /// </summary>
        Dictionary<long, ClientToolProductTreeNode> _nodeIdToTreeNode = new Dictionary<long, ClientToolProductTreeNode>();

        /// <summary>
        /// Thread safe access to the ObjectId to TreeNode dictionary.
        /// </summary>
        public Dictionary<long, ClientToolProductTreeNode> NodeIdToTreeNode
        {
            // The lock only covers handing out the reference. Callers iterating or changing the
            // returned dictionary do so unlocked and can race Add.
            get
            {
                Dictionary<long, ClientToolProductTreeNode> result;
                lock (TreeMutex)
                {
                    result = _nodeIdToTreeNode;
                }
                return result;
            }
            set
            {
                lock (TreeMutex)
                {
                    _nodeIdToTreeNode = value;
                }
            }
        }

        /// <summary>
        /// The version of the object. Used for implementing node cache through multiple Client DataObject
        /// releases.
        /// </summary>
        public override long CurrentVersion
        {
            get { return ClientIToolProductTreeVersion; }
        }

        /// <summary>
        /// The Highly Coveted Tree Mutex. Utilized primarily to update the Tree Overlays. If there are any yellow notes or if you are making tree node
        /// updates to the tree, then its useful in that case.
        /// </summary>
        private static readonly object TreeMutex = new object();

        public ClientIToolProductTree()
        {
            // A new tree starts at Version 0, below CurrentVersion 3, until a caller sets it.
            Version = 0;
        }

        /// <summary>
        /// Helper method for finding a node on the tree given its display name.
        /// </summary>
        /// <param name="nodeName">The node display name (e.g. "Fine Boring")</param>
        /// <returns>The Tree Node</returns>
        public ClientToolProductTreeNode FindTreeNodeGivenName(string nodeName)
        {

            // The parallel query has no ordering, so when several nodes share a name, the one
            // returned can vary between calls.
            lock (TreeMutex)
            {
                return
                    (from kvp in _nodeIdToTreeNode.AsParallel()
                     where kvp.Value.NodeName == nodeName
                     select kvp.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Helper method for finding a node on the tree given its unique name. This case
        /// is really important for things like " *** REPLENISHMENT *** for Geometry Type: ISO/TS 16792 General".
        /// </summary>
        /// <param name="nodeNameUnique">The node display name (e.g. "Fine Boring")</param>
        /// <returns>The Tree Node</returns>
        public ClientToolProductTreeNode FindTreeNodeGivenUniqueName(string nodeNameUnique)
        {
            lock (TreeMutex)
            {
                return
                    (from kvp in _nodeIdToTreeNode.AsParallel()
                     where kvp.Value.NodeNameUnique == nodeNameUnique
                     select kvp.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Given an objectId find the nextNode.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public ClientToolProductTreeNode FindTreeNodeGivenObjectId(long nodeId)
        {
            // The getter runs twice, and the dictionary can be swapped between the check and the
            // index.
            return NodeIdToTreeNode.ContainsKey(nodeId)
                ? NodeIdToTreeNode[nodeId]
                : null;
        }

        /// <summary>
        /// Adds the nodes whose ObjectIds are not yet part of the tree.
        /// </summary>
        public void Add(IEnumerable<KeyValuePair<long, ClientToolProductTreeNode>> nodes)
        {
            // Keys that already exist are skipped, so the first node added for an id wins. A null
            // nodes sequence throws inside the lock.
            lock (TreeMutex)
            {
                foreach (var node in nodes)
                {
                    if (!_nodeIdToTreeNode.ContainsKey(node.Key))
                    {
                        _nodeIdToTreeNode.Add(node.Key, node.Value);
                    }
                }
            }
        }
    }
}
