/*
 * Fetches an industry solution tree for a brand and turns it into a linked client-side tree.
 * LoadIndustrySolutionTree passes null where other loaders pass a cache timestamp, and builds a
 * client tree only when the client returns something. Otherwise, or after any exception, it
 * returns null. BuildClientIndustrySolutionTree first creates one client node per distinct server
 * node id. It then turns the flat parent-to-child id pairs into parent and child id lists and
 * resolves those into node references. AddToImageTypeToIdMap groups a node's primary image names
 * by an image type taken from the end of each name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.Client.Serializable.Api;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Brands.Remote.IndustrySolution
{
    public class IndustrySolutionTreeLoader
    {
        public ClientIndustrySolutionTree LoadIndustrySolutionTree(Brand brand, IIndustrySolutionServiceClient client, IApplicationSettings applicationSettings)
        {
            ClientIndustrySolutionTree clientTree = null;

            // Every exception is swallowed by the empty catch below, including the ClientException
            // for an invalid image type and a missing root node, so the caller sees null just as
            // when nothing new came back.
            try
            {
                // Refresh from remote server
                var lastRevisionTimeUtc = (DateTime?)null;
                var industrySolutionTree = client.GetIndustrySolutionTreeIfNeeded(applicationSettings, brand, null, out lastRevisionTimeUtc);

                if (industrySolutionTree != null) // There is a newly updated version on the server that we need to fetch
                {
                    clientTree = BuildClientIndustrySolutionTree(industrySolutionTree, applicationSettings, brand);
                }
            }
            catch (Exception)
            {

            }

            return clientTree;
        }

        private ClientIndustrySolutionTree BuildClientIndustrySolutionTree(IIndustrySolutionTree industrySolutionServerTree, IApplicationSettings applicationSettings, Brand brand)
        {
            var clientTree = new ClientIndustrySolutionTree
            {
                LastModifiedUtc = industrySolutionServerTree.LastModifiedUtc,
                RootNodeId = industrySolutionServerTree.RootNodeId,
                NonTreeNodes = new List<ClientToolProductTreeNode>(),
            };

            // Nodes added through this reference form the tree's own id lookup, which later
            // resolves the root, parents and children.
            var nodeIdToNodeMap = clientTree.NodeIdToTreeNode;

            //Build Nodes
            foreach (var serverTn in industrySolutionServerTree.Nodes)
            {
                // When the server list repeats an id, only the first node with that id is kept.
                if (!nodeIdToNodeMap.ContainsKey(serverTn.ObjectId))
                {
                    var clientTn = new ClientIndustrySolutionTreeNode(serverTn.ObjectId)
                    {
                        NodeName = serverTn.NodeName,
                        NodeNameEnglish = serverTn.NodeNameEnglish,
                        Desciption = serverTn.Description,
                        IndustrySolutionTreeNode = serverTn
                    };

                    nodeIdToNodeMap.Add(serverTn.ObjectId, clientTn);

                    AddToImageTypeToIdMap(clientTn, serverTn.PrimaryImages);

                    clientTn.IsTerminalNode = serverTn.IsTerminalNode;
                }
            }

            // Throws KeyNotFoundException if the root id is not among the server nodes, which
            // LoadIndustrySolutionTree turns into a null result.
            clientTree.RootNode = nodeIdToNodeMap[clientTree.RootNodeId];

            // A node may have several parents as well as several children, so both directions map
            // to lists. For example, pairs (1,2), (1,3) and (4,3) give children 1→[2,3] and 4→[3],
            // and parents 2→[1] and 3→[1,4].
            var childIdToParentIdMap = new Dictionary<long, List<long>>();
            var parentIdToChildIdsMap = new Dictionary<long, List<long>>();

            foreach (var idPair in industrySolutionServerTree.ParentToChild)
            {
                if (!childIdToParentIdMap.ContainsKey(idPair.SecondId))
                {
                    childIdToParentIdMap[idPair.SecondId] = new List<long>();
                }

                if (!parentIdToChildIdsMap.ContainsKey(idPair.FirstId))
                {
                    parentIdToChildIdsMap[idPair.FirstId] = new List<long>();
                }

                // Repeated pairs are not filtered, so a duplicated link appears twice in both
                // lists.
                childIdToParentIdMap[idPair.SecondId].Add(idPair.FirstId);
                parentIdToChildIdsMap[idPair.FirstId].Add(idPair.SecondId);
            }

            foreach (var serverTn in industrySolutionServerTree.Nodes)
            {
                if (nodeIdToNodeMap.ContainsKey(serverTn.ObjectId))
                {
                    var clientTn = nodeIdToNodeMap[serverTn.ObjectId];

                    // Nodes without any pair get empty lists rather than null; otherwise the node
                    // shares the very list held in the map.
                    clientTn.ParentNodeIds = childIdToParentIdMap.ContainsKey(serverTn.ObjectId) ? childIdToParentIdMap[serverTn.ObjectId] : new List<long>();
                    clientTn.ChildNodeIds = parentIdToChildIdsMap.ContainsKey(serverTn.ObjectId) ? parentIdToChildIdsMap[serverTn.ObjectId] : new List<long>();

                    clientTn.ParentNodes = new List<ClientToolProductTreeNode>();

                    foreach (var id in clientTn.ParentNodeIds)
                    {
                        // Ids from pairs that have no matching node stay in the id lists but are
                        // left out of the resolved node lists.
                        if (nodeIdToNodeMap.ContainsKey(id))
                        {
                            clientTn.ParentNodes.Add(nodeIdToNodeMap[id]);
                        }
                    }

                    clientTn.ChildNodes = new List<ClientToolProductTreeNode>();

                    foreach (var id in clientTn.ChildNodeIds)
                    {
                        if (nodeIdToNodeMap.ContainsKey(id))
                        {
                            clientTn.ChildNodes.Add(nodeIdToNodeMap[id]);
                        }
                    }
                }
            }

            return clientTree;
        }

        /// <summary>
        /// Images whose names contain no underscore are skipped, and a null or empty list leaves
        /// the node untouched.
        /// </summary>
        private void AddToImageTypeToIdMap(ClientToolProductTreeNode clientTn, List<String> images)
        {
            if (images == null || !images.Any())
            {
                return;
            }

            foreach (var image in images)
            {
                // For example, "a_b_Standard.png" splits into a, b and Standard.png, and the
                // extension-free last part, Standard, is what gets parsed.
                var imageParts = image.Split('_');
                var n = imageParts.Length;
                if (n >= 2)
                {
                    var lastPart = n - 1;
                    string iString = Path.GetFileNameWithoutExtension(imageParts[lastPart]);
                    NodeImageType nType = NodeImageType.Standard;
                    try
                    {
                        // Standard is passed as the default value to the parse call.
                        nType = CommonParseUtil.EnumFromString<NodeImageType>(iString, "imgType", NodeImageType.Standard, false);

                    }
                    catch
                    {
                        // A parse failure is rethrown as a ClientException that names the
                        // offending text.
                        throw new ClientException(string.Format("ImageType:{0} is invalid", iString));

                    }
                    // The dictionary is created here only when the node does not already have one.
                    if (clientTn.ImageTypeToId == null)
                    {
                        clientTn.ImageTypeToId = new Dictionary<NodeImageType, IList<string>>();
                    }

                    // Each image type maps to the full image names, in input order.
                    if (!clientTn.ImageTypeToId.ContainsKey(nType))
                    {
                        var iList = new List<string>() { image };
                        clientTn.ImageTypeToId.Add(nType, iList);
                    }
                    else
                    {
                        clientTn.ImageTypeToId[nType].Add(image);
                    }
                }
            }
        }
    }
}
