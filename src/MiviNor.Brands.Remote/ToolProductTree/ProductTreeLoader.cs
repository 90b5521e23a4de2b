/*
 * Loads the client-side tool product tree for a brand, preferring a local cache file and asking
 * the service for a newer tree only when needed. LoadProductTree reads the cache if its format is
 * still current and sends the cached tree's last-modified time to the service. If the service
 * returns a tree, it is converted and re-cached; otherwise the cached one is kept. Conversion
 * creates one client node per server node id, turns parent-child id pairs into lists, runs a
 * subclass hook, then links node objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services.Serialization;
using MiviNor.Client.Services.Utility;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Common.Core;

namespace MiviNor.Brands.Remote.ToolProductTree
{
    /// <summary>
    /// This class will load all tool product trees.
    /// </summary>
    public class ProductTreeLoader
    {
        /// <summary>
        /// Returns a tree built from the server response when the service sends one, otherwise the
        /// tree read from the cache file.
        /// </summary>
        public ClientIToolProductTree LoadProductTree(Brand brand, IToolProductServiceClient client, string treeCacheFilePath, IApplicationSettings applicationSettings)
        {
            try
            {
                ClientIToolProductTree cachedClientTree = null;
                // The cache is only read when the file check against the tree type's last
                // serialization-format change passes; otherwise lastModified stays null.
                if (treeCacheFilePath.IsCacheFileValid<ClientIToolProductTree>(ClientIToolProductTree.LastFileSerializationFormatChangeUtc))
                {
                    try
                    {
                        // A cache that deserializes to null or throws is deleted so later runs do
                        // not try it again, and the tree then counts as missing.
                        cachedClientTree = treeCacheFilePath.DeserializeBasicTree();
                        if (cachedClientTree == null)
                        {
                            File.Delete(treeCacheFilePath);
                        }
                    }
                    catch (Exception)
                    {
                        File.Delete(treeCacheFilePath);
                    }
                }

                DateTime? lastModified = null;
                if (cachedClientTree != null)
                {
                    lastModified = cachedClientTree.LastModifiedUtc;
                }

                // A null result from the service is handled below by keeping the cached tree.
                var serverTree = client.GetToolProductTreeIfNeeded(
                    applicationSettings,
                    brand,
                    lastModified);

                if (serverTree != null)
                {
                    // The filter All and the current query context form the cache id under which
                    // each node's server tool count is stored.
                    var filter = new QueryString("All");
                    cachedClientTree = BuildClientIToolProductTree(serverTree, filter, applicationSettings, brand);
                    // The new tree overwrites the cache file, so its LastModifiedUtc is what the
                    // next call sends to the service.
                    cachedClientTree?.Serialize(treeCacheFilePath);
                }
                else
                {
                    // The deserialized tree has its id-to-node lookup regenerated before it is
                    // returned.
                    cachedClientTree.GenerateIdToNodeMap();
                }

                return cachedClientTree;
            }
            catch (Exception ex)
            {
                Logger.Current.Log(LogMessageType.Error, 3, "GetToolProductTree", null, null, null, null, null, ex, true, false);
                // A bare throw keeps the original stack trace after the error is logged.
                throw;
            }
        }

        /// <summary>
        /// The steps run in order: nodes first, because linking looks them up by id, then the
        /// id-pair caches, which the subclass hook receives, then object links.
        /// </summary>
        protected virtual ClientIToolProductTree BuildClientIToolProductTree(IToolProductTree serverTree, QueryString filter, IApplicationSettings applicationSettings, Brand brand)
        {
            var clientTree = new ClientIToolProductTree
            {
                LastModifiedUtc = serverTree.LastModifiedUtc,
                RootNodeId = serverTree.RootNodeId,
                NonTreeNodes = new List<ClientToolProductTreeNode>()
            };
            var clientNodeIdToTreeNode = clientTree.NodeIdToTreeNode;
            var clientCacheId = new ClientCacheID(
                filter, 
                applicationSettings.CurrentQueryContext, 
                brand, 
                null,
                Units.Millimeters);

            // Create all of the tree nodes.
            foreach (var serverTreeNode in serverTree.Nodes)
            {
                // Only process nodes that we haven't already seen
                if (!clientNodeIdToTreeNode.ContainsKey(serverTreeNode.ObjectId))
                {
                    // When the server list repeats an ObjectId, only its first occurrence creates
                    // a node and sets its fields.
                    var clientTn = new ClientToolProductTreeNode(
                        serverTreeNode.ObjectId);
                    clientNodeIdToTreeNode.Add(serverTreeNode.ObjectId, clientTn);

                    clientTn.NodeNameUnique = serverTreeNode.NodeNameUnique;
                    clientTn.NodeName = serverTreeNode.NodeName;
                    clientTn.NodeNameEnglish = serverTreeNode.NodeNameEnglish;
                    clientTn.ExtendedNodeName = serverTreeNode.ExtendedNodeName;
                    clientTn.SecondaryNodeName = serverTreeNode.SecondaryNodeName;

                    clientTn.TechnicalDocsUrls = serverTreeNode.TechnicalDocsUrls;

                    AddToImageTypeToIdMap(clientTn, serverTreeNode.PrimaryImages);
                    AddToImageTypeToIdMap(clientTn, serverTreeNode.ArtworkImages);

                    clientTn.IsTerminalNode = serverTreeNode.IsTerminalNode;
                    clientTn.DescriptionBullets = serverTreeNode.DescriptionBullets;
                    clientTn.LogicalChildren = serverTreeNode.LogicalChildren;
                    clientTn.LogicalLevel = serverTreeNode.LogicalLevel;

                    // Set Category nodes tool count from server
                    clientTn.SetCacheChildCount(clientCacheId, serverTreeNode.ToolItemCount);
                }
            }

            // The indexer throws KeyNotFoundException if the root id is not among the server
            // nodes.
            clientTree.RootNode = clientNodeIdToTreeNode[clientTree.RootNodeId];

            var parentNodesCache = new Dictionary<long, List<long>>(); // Find the ParentNode's nodeids
            var childNodesCache = new Dictionary<long, List<long>>(); // Find the ChildNode's nodeids  
            // FirstId is the parent and SecondId the child: pairs (1,2) and (1,3) give
            // childNodesCache[1] = [2,3] and parentNodesCache[2] = parentNodesCache[3] = [1]. A
            // repeated pair adds its id twice.
            foreach (var parentToChild in serverTree.ParentToChild)
            {
                if (!parentNodesCache.ContainsKey(parentToChild.SecondId))
                {
                    parentNodesCache[parentToChild.SecondId] = new List<long>();
                }

                if (!childNodesCache.ContainsKey(parentToChild.FirstId))
                {
                    childNodesCache[parentToChild.FirstId] = new List<long>();
                }

                parentNodesCache[parentToChild.SecondId].Add(parentToChild.FirstId);
                childNodesCache[parentToChild.FirstId].Add(parentToChild.SecondId);
            }

            // The base hook does nothing; overrides may add non-tree nodes and lookup entries
            // before the links below are built.
            AddNonChildNodes(
                serverTree,
                clientTree,
                clientCacheId,
                parentNodesCache,
                childNodesCache);

            // Walks the server list again, so a repeated node is linked more than once with the
            // same result.
            foreach (var serverTreeNode in serverTree.Nodes)
            {
                if (clientNodeIdToTreeNode.ContainsKey(serverTreeNode.ObjectId))
                {
                    var clientTn = clientNodeIdToTreeNode[serverTreeNode.ObjectId];
                    // The id lists are the same List instances held in the caches; nodes without
                    // an entry get a fresh empty list.
                    clientTn.ParentNodeIds = parentNodesCache.ContainsKey(serverTreeNode.ObjectId) ? parentNodesCache[serverTreeNode.ObjectId] : new List<long>();
                    clientTn.ChildNodeIds = childNodesCache.ContainsKey(serverTreeNode.ObjectId) ? childNodesCache[serverTreeNode.ObjectId] : new List<long>();

                    // Cache clientTn.ParentNodes from clientTn.ParentNodeIds
                    clientTn.ParentNodes = new List<ClientToolProductTreeNode>();
                    // Ids with no node in the lookup stay in ParentNodeIds but are left out of
                    // ParentNodes; the child loop does the same.
                    foreach (var parentNodeId in clientTn.ParentNodeIds)
                    {
                        if (clientNodeIdToTreeNode.ContainsKey(parentNodeId))
                        {
                            clientTn.ParentNodes.Add(clientNodeIdToTreeNode[parentNodeId]);
                        }
                    }

                    // Cache clientTn.ChildNodes from clientTn.ChildNodeIds
                    clientTn.ChildNodes = new List<ClientToolProductTreeNode>();
                    foreach (var childNodeId in clientTn.ChildNodeIds)
                    {
                        if (clientNodeIdToTreeNode.ContainsKey(childNodeId))
                        {
                            clientTn.ChildNodes.Add(clientNodeIdToTreeNode[childNodeId]);
                        }
                    }
                }
            }

            return clientTree;
        }

        protected virtual void AddNonChildNodes(
            IToolProductTree serverTree,
            ClientIToolProductTree clientTree,
            ClientCacheID clientCacheId,
            Dictionary<long, List<long>> parentNodesCache,
            Dictionary<long, List<long>> childNodesCache)
        {
        }

        /// <summary>
        /// Splits each image name on underscores and parses the last part, without its extension,
        /// as the image type: a_b_Foo.png gives tokens a, b, Foo.png and type text Foo.
        /// </summary>
        protected static void AddToImageTypeToIdMap(ClientToolProductTreeNode clientTn, List<string> images)
        {
            // A null or empty list leaves the node untouched, including a null ImageTypeToId.
            if (images == null || (images.Count() < 1))
            {
                return;
            }

            foreach (string image in images)
            {
                // A name with no underscore yields one token and is skipped without error.
                string[] tokens = image.Split('_');
                int noOfTokens = tokens.Length;

                // Image format: xxx_yyy_zzz_imgType.png
                if (noOfTokens >= 2)
                {
                    // So the image type will be the last token
                    int lastTokenIndex = noOfTokens - 1;
                    string imageType = Path.GetFileNameWithoutExtension(tokens[lastTokenIndex]);
                    NodeImageType imageTypeEnum = NodeImageType.None;
                    try
                    {
                        imageTypeEnum = CommonParseUtil.EnumFromString<NodeImageType>(imageType, "imgType", NodeImageType.None, false, false);
                    }
                    catch
                    {
                        // The ClientException propagates out of tree building to LoadProductTree,
                        // which logs and rethrows it.
                        throw new ClientException(string.Format("ImageType:{0} is invalid", imageType));
                    }

                    if (clientTn.ImageTypeToId == null)
                    {
                        clientTn.ImageTypeToId = new Dictionary<NodeImageType, IList<string>>();
                    }

                    // Images of one type keep their arrival order, so primary images come before
                    // artwork ones.
                    if (!clientTn.ImageTypeToId.ContainsKey(imageTypeEnum))
                    {
                        List<string> imageNames = new List<string> { image };
                        clientTn.ImageTypeToId.Add(imageTypeEnum, imageNames);
                    }
                    else
                    {
                        clientTn.ImageTypeToId[imageTypeEnum].Add(image);
                    }
                }
            }
        }

        /// <summary>
        /// For each category whose child count is not cached, evaluates the counts of its child nodes recursively and updates the category.
        /// </summary>
        private static void UpdateMissingClientTreeNodeToolItemCount(IEnumerable<ClientToolProductTreeNode> categories,
                                                                     ClientCacheID cc)
        {
            // Runs in parallel. A category that already has a count stored under the cache id is
            // skipped, and the rest are computed bottom-up.
            categories.AsParallel().ForAll(category =>
                {
                    long count;
                    if (category.TryGetChildCount(cc, out count))
                    {
                        return;
                    }
                    RecursiveUpdateMissingClientTreeNodeToolItemCount(category, cc);
                });
        }

        private static long RecursiveUpdateMissingClientTreeNodeToolItemCount(ClientToolProductTreeNode node, ClientCacheID cc)
        {
            long count;
            // A terminal node must already hold a count for this cache id; a missing one raises a
            // ClientException instead of counting as zero.
            if (node.IsTerminalNode)
            {
                if (!node.TryGetChildCount(cc, out count))
                {
                    throw new ClientException("TryGetChildCount didn't return the count!!!");
                }
                return count;
            }

            // Sums the children and stores the total, so terminal children holding 3 and 4 give 7.
            // Counts already stored on non-terminal children are recomputed, not read.
            count = node.ChildNodes.Sum(cTn => RecursiveUpdateMissingClientTreeNodeToolItemCount(cTn, cc));
            node.SetCacheChildCount(cc, count);
            return count;
        }
    }
}
