/*
 * Adds the Allied free-form nodes to a client tree as non-tree nodes. The override finds server
 * nodes whose NodeNameUnique is one of four fixed names and collects every descendant of the
 * Insert and Cartridge roots through the parent-child pairs. It then creates a client node for
 * each root and descendant. Each new node is linked to existing tree nodes by id and stored in
 * NonTreeNodes, and also in the id lookup when its id is not yet mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Serialization;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;

namespace MiviNor.Brands.Remote.ToolProductTree
{
    public class ProductTreeLoaderAllied : ProductTreeLoader
    {
        /// <summary>
        /// Matched exactly against NodeNameUnique; the override below also tests these names for
        /// the substrings Insert and Cartridge.
        /// </summary>
        private readonly List<string> _freeFormNodeNames;

        public ProductTreeLoaderAllied()
        {
            _freeFormNodeNames = new List<string>
            {
                "AlliedFreeForm",
                "DrillingFreeForm",
                "CartridgesFreeForm",
                "InsertsFreeForm"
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
            
            Dictionary<string, long> nonTreeNodeRootIds = serverTree.Nodes.Where(s => _freeFormNodeNames.Contains(s.NodeNameUnique)).ToDictionary(o => o.NodeNameUnique, o => o.ObjectId);
            // The ToDictionary call above throws ArgumentException if two server nodes share one
            // of the free-form names. childNodeIds gathers descendants of roots whose name
            // contains Insert or Cartridge; other roots contribute only themselves.
            var childNodeIds = new List<long>();

            // Right now the only free form nodes with children are Inserts, and Cartridges, but 
            //   in case this changes in the future, this logic insures child nodes are included.
            nonTreeNodeRootIds.Where(kv => kv.Key.Contains("Insert") || kv.Key.Contains("Cartridge"))
                              .ToList()
                              .ForEach(r => GetChildNodes(serverTree, r.Value, childNodeIds));

            // Only membership is tested, so repeats in childNodeIds do not matter: root 10 with
            // pairs (10,11) and (11,12) selects nodes 10, 11 and 12.
            var nonTreeToolProductTreeNodes = serverTree.Nodes.Where(n => nonTreeNodeRootIds.Values.Contains(n.ObjectId) || childNodeIds.Contains(n.ObjectId)).ToList();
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

                // Each selected node gets a new client node, separate from any created in the base
                // pass. Its id lists are the same List instances held in the caches.
                AddToImageTypeToIdMap(clientTn, serverTreeNode.PrimaryImages);
                AddToImageTypeToIdMap(clientTn, serverTreeNode.ArtworkImages);
                // If the client tree contains this parent node, add it         
                foreach (var parentNodeId in clientTn.ParentNodeIds)
                {
                    // ParentNodes and ChildNodes only receive nodes already in the lookup; ids
                    // without one stay in the id lists.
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

                // The server tool count is stored under the same cache id the base uses for tree
                // nodes.
                clientTn.SetCacheChildCount(clientCacheId, serverTreeNode.ToolItemCount);
                if (!clientTree.NonTreeNodes.Contains(clientTn))
                {
                    clientTree.NonTreeNodes.Add(clientTn);
                }

                // Cache the nonTree nodeids so they're avail from NodeIdToTreeNode rather than just the NonTreeNodes list.
                if (!clientTree.NodeIdToTreeNode.ContainsKey(serverTreeNode.ObjectId))
                {
                    // An id already in the lookup keeps its existing node, so this one is then
                    // reachable only through NonTreeNodes.
                    clientTree.NodeIdToTreeNode[serverTreeNode.ObjectId] = clientTn;
                }
            }
        }

        /// <summary>
        /// Depth-first walk that appends all descendants of parentNodeId. Distinct removes repeats
        /// only among one node's direct children, so a node reachable by two paths is appended
        /// twice.
        /// </summary>
        private void GetChildNodes(IToolProductTree serverTree, long parentNodeId, List<long> allChildNodeIds)
        {
            var treeChildNodeIds = serverTree.ParentToChild
                                             .Where(pc => pc.FirstId == parentNodeId)
                                             .Select(c => c.SecondId)
                                             .Distinct()
                                             .ToList();

            allChildNodeIds.AddRange(treeChildNodeIds);
            treeChildNodeIds.ForEach(cn => GetChildNodes(serverTree, cn, allChildNodeIds));
        }
    }
}
