/*
 * Extension methods that index a deserialized ClientIToolProductTree by node ID and load a tree
 * from a cache file. DeserializeBasicTree delegates to
 * ClientTreeSerializationExtensions.Deserialize, which returns the cached instance when the same
 * path was loaded before. GenerateIdToNodeMap fills the tree's NodeIdToTreeNode dictionary, which
 * ClientTreeSerializer reads when it writes the tree.
 */
using MiviNor.Client.Serializable.Api;

using System;
using System.Collections.Generic;

namespace MiviNor.Client.Services.Serialization
{
    public static class ClientIToolProductTreeSerializationExtensions
    {
        public static void GenerateIdToNodeMap(this ClientIToolProductTree clientIToolProductTree)
        {
            // Starts from a new dictionary each call, so entries for nodes removed since the last
            // call do not survive.
            clientIToolProductTree.NodeIdToTreeNode = new Dictionary<long, ClientToolProductTreeNode>();

            FillNodeIdToTreeNode(clientIToolProductTree, clientIToolProductTree.RootNode);
            if (clientIToolProductTree != null && clientIToolProductTree.NonTreeNodes != null)
            {
                // Assigns with the indexer, so a non-tree node whose ID matches a tree node
                // replaces it.
                foreach (ClientToolProductTreeNode nonTreeNode in clientIToolProductTree.NonTreeNodes)
                {
                    clientIToolProductTree.NodeIdToTreeNode[nonTreeNode.ID] = nonTreeNode;
                }
            }
        }

        public static ClientIToolProductTree DeserializeBasicTree(this string treeCacheFilePath)
        {
            var clientTree = ClientTreeSerializationExtensions.Deserialize<ClientIToolProductTree>(treeCacheFilePath);

            // SpecifyKind relabels the kind as UTC without shifting the ticks.
            clientTree.LastModifiedUtc = System.DateTime.SpecifyKind(clientTree.LastModifiedUtc, DateTimeKind.Utc);

            return clientTree;
        }

        private static void FillNodeIdToTreeNode(ClientIToolProductTree tree, ClientToolProductTreeNode node)
        {
            // Recursion visits every node below the root depth first.
            tree.NodeIdToTreeNode[node.ID] = node;

            foreach (ClientToolProductTreeNode childNode in node.ChildNodes)
            {
                FillNodeIdToTreeNode(tree, childNode);
            }
        }
    }
}
