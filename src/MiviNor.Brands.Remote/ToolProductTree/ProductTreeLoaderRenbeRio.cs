using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Remote.ToolProductTree
{
    /// <summary>
    /// Adds free-form roots matched by display NodeName, plus only their direct children.
    /// </summary>
    public class ProductTreeLoaderRenbeRio : ProductTreeLoader
    {
        private readonly List<string> FreeFormNodeNames;

        /// <summary>
        /// Two of the names include the brand's ToString text, so matching depends on the brand
        /// value.
        /// </summary>
        public ProductTreeLoaderRenbeRio(Brand brand)
        {
            FreeFormNodeNames = new List<string>
            {
                $"{brand} Free Form",
                "Inch",
                "Metric",
                "Inserts",
                $"{brand}ExternalModules",
            };
        }

        protected override void AddNonChildNodes(
            IToolProductTree serverTree, 
            ClientIToolProductTree clientTree, 
            ClientCacheID clientCacheId, 
            Dictionary<long, List<long>> parentNodesCache,
            Dictionary<long, List<long>> childNodesCache)
        {
            // Don't call base.AddNonChildNodes here.

            // Determine the nonTreenodes and populate them into the FreeFormNodes and NodeIdToTreeNode
            // These non-tree nodes include both roots of non-tree branches and their direct children
            var nonTreeNodeRootIds = serverTree.Nodes.Where(s => FreeFormNodeNames.Contains(s.NodeName)).Select(o => o.ObjectId).ToList();
            // Only one level below the roots is taken; grandchildren are not added as non-tree
            // nodes.
            var nonTreeNodeIds = serverTree.ParentToChild.Where(pc => nonTreeNodeRootIds.Contains(pc.FirstId)).Select(c => c.SecondId).Distinct().ToList();

            // There are multiple named nodes that match FreeFormNodeNames, so grab all of them together with their direct children.
            var nonTreeToolProductTreeNodes = serverTree.Nodes.Where(n => nonTreeNodeRootIds.Contains(n.ObjectId) || nonTreeNodeIds.Contains(n.ObjectId)).ToList();
            foreach (var serverTreeNode in nonTreeToolProductTreeNodes)
            {
                // We need to pass child and parent Ids from the serverTree.Pc since that's the assoc. we need to traverse
                var clientTn = new ClientToolProductTreeNode
                {
                    ChildNodeIds = childNodesCache.ContainsKey(serverTreeNode.ObjectId) ? childNodesCache[serverTreeNode.ObjectId] : new List<long>(),
                    DescriptionBullets = serverTreeNode.DescriptionBullets,
                    ExtendedNodeName = serverTreeNode.ExtendedNodeName,
                    ID = serverTreeNode.ObjectId,
                    IsTerminalNode = serverTreeNode.IsTerminalNode,
                    LogicalChildren = serverTreeNode.LogicalChildren,
                    LogicalLevel = serverTreeNode.LogicalLevel,
                    NodeNameUnique = serverTreeNode.NodeNameUnique,
                    NodeName = serverTreeNode.NodeName,
                    NodeNameEnglish = serverTreeNode.NodeNameEnglish,
                    ParentNodeIds = parentNodesCache.ContainsKey(serverTreeNode.ObjectId) ? parentNodesCache[serverTreeNode.ObjectId] : new List<long>(),
                    ParentNodes = new List<ClientToolProductTreeNode>(),
                    SecondaryNodeName = serverTreeNode.SecondaryNodeName,
                    TechnicalDocsUrls = serverTreeNode.TechnicalDocsUrls,
                };

                AddToImageTypeToIdMap(clientTn, serverTreeNode.PrimaryImages);
                AddToImageTypeToIdMap(clientTn, serverTreeNode.ArtworkImages);
                // If the client tree contains this parent node, add it         
                foreach (var parentNodeId in clientTn.ParentNodeIds)
                {
                    // Parents are linked only when already in the map, so order within this loop
                    // affects which links resolve.
                    if (clientTree.NodeIdToTreeNode.ContainsKey(parentNodeId))
                    {
                        clientTn.ParentNodes.Add(clientTree.NodeIdToTreeNode[parentNodeId]);
                    }
                }

                // If the client tree contains this child node, add it
                clientTn.ChildNodes = new List<ClientToolProductTreeNode>();
                foreach (var childNodeId in clientTn.ChildNodeIds)
                {
                    if (clientTree.NodeIdToTreeNode.ContainsKey(childNodeId))
                    {
                        clientTn.ChildNodes.Add(clientTree.NodeIdToTreeNode[childNodeId]);
                    }
                }

                clientTn.SetCacheChildCount(clientCacheId, serverTreeNode.ToolItemCount);
                if (!clientTree.NonTreeNodes.Contains(clientTn))
                {
                    clientTree.NonTreeNodes.Add(clientTn);
                }

                // Cache the nonTree nodeids so they're avail from NodeIdToTreeNode rather than just the NonTreeNodes list.
                if (!clientTree.NodeIdToTreeNode.ContainsKey(serverTreeNode.ObjectId))
                {
                    clientTree.NodeIdToTreeNode[serverTreeNode.ObjectId] = clientTn;
                }
            }
        }
    }
}
