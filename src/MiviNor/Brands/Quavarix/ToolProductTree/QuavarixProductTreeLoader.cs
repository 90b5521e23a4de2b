/*
 * Loads Quavarix product trees with the shared loader and changes only how non-tree nodes are
 * added: each server node that is not keyed in the parent cache and not named "Root Node" is
 * copied into the client tree's non-tree node list.
 */
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Brands.Quavarix.ToolProductTree
{
    public class QuavarixProductTreeLoader : ProductTreeLoader
    {
        protected override void AddNonChildNodes(IToolProductTree serverTree, ClientIToolProductTree clientTree, ClientCacheID clientCacheId, Dictionary<long, List<long>> parentNodesCache, Dictionary<long, List<long>> childNodesCache)
        {
            // ToList fixes the filtered set before the loop runs; a node whose ObjectId appears as
            // a key in parentNodesCache, such as 5, is skipped.
            foreach (IToolProductTreeNode nonTreeNode in serverTree.Nodes
                .Where(nonTreeNode => !parentNodesCache.ContainsKey(nonTreeNode.ObjectId) && nonTreeNode.NodeName != "Root Node").ToList())
            {
                ClientToolProductTreeNode clientNonTreeNode = new ClientToolProductTreeNode()
                {
                    ID = nonTreeNode.ObjectId,
                    NodeName = nonTreeNode.NodeName,
                    NodeNameEnglish = nonTreeNode.NodeNameEnglish,
                    ExtendedNodeName = nonTreeNode.ExtendedNodeName,
                    SecondaryNodeName = nonTreeNode.SecondaryNodeName,
                    TechnicalDocsUrls = nonTreeNode.TechnicalDocsUrls
                };
                // Primary and artwork images both go into the same node's image map, primary
                // first.
                AddToImageTypeToIdMap(clientNonTreeNode, nonTreeNode.PrimaryImages);
                AddToImageTypeToIdMap(clientNonTreeNode, nonTreeNode.ArtworkImages);
                clientNonTreeNode.IsTerminalNode = nonTreeNode.IsTerminalNode;
                clientNonTreeNode.DescriptionBullets = nonTreeNode.DescriptionBullets;
                clientTree.NonTreeNodes.Add(clientNonTreeNode);
            }
        }
    }
}
