/*
 * Copies server tree nodes that have no entry in the parent-node cache, except the one named Root
 * Node, into client nodes. These client nodes go into the client tree's NonTreeNodes list rather
 * than into the node hierarchy. Each copy carries its names, documentation URLs, images, terminal
 * flag and description bullets.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.Serializable.Api;
using MiviNor.DataContractsInterface;

namespace MiviNor.Brands.Talrodex.ToolProductTree
{
    public class TalrodexProductTreeLoader : ProductTreeLoader
    {
        protected override void AddNonChildNodes(IToolProductTree serverTree, ClientIToolProductTree clientTree, ClientCacheID clientCacheId, Dictionary<long, List<long>> parentNodesCache, Dictionary<long, List<long>> childNodesCache)
        {
            // ToList takes the matching nodes before the loop begins, and the Root Node check is
            // an exact, case-sensitive string comparison.
            foreach (var nonTreeNode in serverTree.Nodes.Where(nonTreeNode => !parentNodesCache.ContainsKey(nonTreeNode.ObjectId) && nonTreeNode.NodeName != "Root Node").ToList())
            {
                var clientTreeNode = new ClientToolProductTreeNode
                {
                    ID = nonTreeNode.ObjectId,
                    NodeName = nonTreeNode.NodeName,
                    NodeNameEnglish = nonTreeNode.NodeNameEnglish,
                    ExtendedNodeName = nonTreeNode.ExtendedNodeName,
                    SecondaryNodeName = nonTreeNode.SecondaryNodeName,
                    TechnicalDocsUrls = nonTreeNode.TechnicalDocsUrls
                };

                // Primary images and then artwork images are registered in the new node's
                // image-type map before the node is added to the list.
                AddToImageTypeToIdMap(clientTreeNode, nonTreeNode.PrimaryImages);
                AddToImageTypeToIdMap(clientTreeNode, nonTreeNode.ArtworkImages);

                clientTreeNode.IsTerminalNode = nonTreeNode.IsTerminalNode;
                clientTreeNode.DescriptionBullets = nonTreeNode.DescriptionBullets;
                clientTree.NonTreeNodes.Add(clientTreeNode);
            }
        }
    }
}
