/*
 * Serves a brand's industry-solution tree one level at a time, as source-info objects for display.
 * On first use, either tree method fetches the tree from the brand catalogs manager and caches it
 * in _clientIndustrySolutionTree; later calls reuse it whatever brand they pass.
 * GetIndustrySolutionRootNode wraps the root. GetIndustrySolutionNodes returns the children of a
 * given node, or of the root when none is given, and picks root, inner or leaf wrappers.
 * FindImageName attaches each node's last thumbnail entry. Template jobs for a node come directly
 * from the industry-solution service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data;
using MiviNor.Data.IndustrySolution;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.Provider;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Serializable.Api;

namespace MiviNor.API.Provider
{
    public class IndustrySolutionDataProvider : DataProviderBase, IIndustrySolutionDataProvider
    {
        #region Properties

        /// <summary>
        /// Filled by the first tree call and not reset in this class, so it keeps the tree of the
        /// brand passed on that first call.
        /// </summary>
        private ClientIndustrySolutionTree _clientIndustrySolutionTree;

        #endregion

        #region Private Variables

        /// <summary>
        /// Used only for template jobs; tree data comes through the base class's
        /// ToolSelectionClient.
        /// </summary>
        private readonly IIndustrySolutionServiceClient _industrySolutionServiceClient;

        #endregion

        #region Constructors

        public IndustrySolutionDataProvider(IToolSelectionClient toolSelectionClient,
            IIndustrySolutionServiceClient industrySolutionServiceClient, IApplicationSettings applicationSettings)
            : base(toolSelectionClient, applicationSettings)
        {
            this._industrySolutionServiceClient = industrySolutionServiceClient;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Method to retrieve the industry solution tree of a brand
        /// </summary>
        /// <returns>Industry solution tree</returns>
        private ClientIndustrySolutionTree GetIndustrySolutionTree(Brand brand)
        {
            return ToolSelectionClient.BrandCatalogsManager.GetIndustrySolutionTree(brand);
        }
        #endregion



        #region IIndustrySolutionDataProvider Members

        /// <summary>
        /// Returns the display children of the node held by industrySolutionSourceInfo, which must
        /// itself be non-null because it is dereferenced at once. With no tree node, the root's
        /// children are wrapped as root-node infos. Otherwise the node is looked up by ObjectId in
        /// the cached id map and its children are wrapped by kind. OfType drops any child that is
        /// not a ClientIndustrySolutionTreeNode.
        /// </summary>
        public IList<IIndustrySolutionSourceInfo> GetIndustrySolutionNodes(IIndustrySolutionSourceInfo industrySolutionSourceInfo,Brand brand)
        {
            if(null == _clientIndustrySolutionTree)
            {
                _clientIndustrySolutionTree = GetIndustrySolutionTree(brand);
            }

            IList<IIndustrySolutionSourceInfo> retVal = new List<IIndustrySolutionSourceInfo>();
            //Returns the child nodes of the root node when no tree node is passed in
            if(null == industrySolutionSourceInfo.IndustrySolutionTreeNode)
            {                
                // A cached tree without a root yields an empty list here instead of failing.
                if (null != _clientIndustrySolutionTree.RootNode)
                {
                    retVal =
                        (_clientIndustrySolutionTree.RootNode.ChildNodes
                                                    .OfType<ClientIndustrySolutionTreeNode>().
                                                    Select(
                                                        industrySolutionChildNode =>
                                                        new IndustrySolutionRootNodeSourceInfo(
                                                            industrySolutionChildNode.IndustrySolutionTreeNode,
                                                            FindImageName(
                                                                industrySolutionChildNode), brand))).Cast
                                                    <IIndustrySolutionSourceInfo>().ToList();
                }
            }
            else
            {
                // The type pattern also fails when the mapped node is another tree-node type,
                // which sends control to the empty-list return below.
                if(_clientIndustrySolutionTree.NodeIdToTreeNode[industrySolutionSourceInfo.IndustrySolutionTreeNode.ObjectId] is ClientIndustrySolutionTreeNode industrySolutionNodeToDisplayChildNodes)
                {
                    //Add the child nodes of the passed industrySolutionTreeNode, which is not a terminal node.
                    if (!industrySolutionNodeToDisplayChildNodes.IsTerminalNode)
                    {
                        //Typecast node to industrysolution treenode
                        IEnumerable<ClientIndustrySolutionTreeNode> clientIndustrySolutionTreeNodes =
                            industrySolutionNodeToDisplayChildNodes.ChildNodes.OfType<ClientIndustrySolutionTreeNode>();
                        // Under a non-terminal parent, each child's wrapper follows its own
                        // IsTerminalNode flag. For example, a terminal child becomes a leaf info
                        // and any other child an inner node info.
                        foreach (ClientIndustrySolutionTreeNode industrySolutionChildNode in clientIndustrySolutionTreeNodes)
                        {
                            string imagePath = FindImageName(industrySolutionChildNode);
                            //Terminal children are added as leaf nodes
                            if (industrySolutionChildNode.IsTerminalNode)
                            {
                                retVal.Add(new IndustrySolutionLeafNodeSourceInfo(industrySolutionChildNode.IndustrySolutionTreeNode,imagePath,brand));
                            }
                            else
                            {
                                retVal.Add(new IndustrySolutionNodeSourceInfo(industrySolutionChildNode.IndustrySolutionTreeNode, imagePath,brand));
                            }
                        }
                    }
                    else
                    {   
                        // Under a terminal parent, every child is wrapped as a leaf whatever its
                        // own flag says.
                        retVal = (industrySolutionNodeToDisplayChildNodes.ChildNodes
                                                          .OfType<ClientIndustrySolutionTreeNode>().
                                                          Select(
                                                              industrySolutionChildNode =>
                                                              new IndustrySolutionLeafNodeSourceInfo(
                                                                  industrySolutionChildNode.IndustrySolutionTreeNode,
                                                                  FindImageName(
                                                                      industrySolutionChildNode),brand))).Cast
                                                          <IIndustrySolutionSourceInfo>().ToList();
                    }
                }
                else
                {
                    return new List<IIndustrySolutionSourceInfo>();
                }
               
                
            }
            return (retVal==null)?new List<IIndustrySolutionSourceInfo>():retVal;

        }

        /// <summary>
        /// Wraps the cached tree's root together with its thumbnail. Returns null when the root is
        /// missing or is not a ClientIndustrySolutionTreeNode. Brand.Default applies only when no
        /// brand is given, and the brand matters only if the tree is not cached yet.
        /// </summary>
        public IIndustrySolutionRootNodeSourceInfo GetIndustrySolutionRootNode(Brand brand = Brand.Default)
        {
            IIndustrySolutionRootNodeSourceInfo rootToolSelection = null;
            if (null == _clientIndustrySolutionTree)
            {
                _clientIndustrySolutionTree = GetIndustrySolutionTree(brand);
            }
            if (_clientIndustrySolutionTree.RootNode is ClientIndustrySolutionTreeNode clientIndustrySolutionTreeNode)
                rootToolSelection = new IndustrySolutionRootNodeSourceInfo(
                    clientIndustrySolutionTreeNode.IndustrySolutionTreeNode,
                    FindImageName(clientIndustrySolutionTreeNode), brand);
            return rootToolSelection;
        }

        /// <summary>
        /// Each job from the service is wrapped first in a JobInfo and then in a JobExt. ToList
        /// materialises the result, so the service's sequence is enumerated once.
        /// </summary>
        public List<IJob> ListTemplateJobs(long nodeId)
        {
            var jobs = _industrySolutionServiceClient.ListTemplateJobs(nodeId, AppSettings);
            return jobs.Select(j => new JobInfo(j, null, true)).Select(job => (IJob)new JobExt(job, null, null)).ToList();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the last entry in the node's NodeThumbNail image list, so a list of "12" and
        /// "40" gives "40". A null node, a missing image map or no thumbnail key gives
        /// String.Empty. An empty list gives null through LastOrDefault.
        /// </summary>
        private string FindImageName(ClientIndustrySolutionTreeNode clientIndustrySolutionTreeNode)
        {
            if (null==clientIndustrySolutionTreeNode)
            {
                return String.Empty;
            }
            IList<string> thumbNails = null;
            if (clientIndustrySolutionTreeNode.ImageTypeToId != null)
            {
                clientIndustrySolutionTreeNode.ImageTypeToId.TryGetValue(NodeImageType.NodeThumbNail, out thumbNails);
            }
            if (thumbNails == null)
            {
                return String.Empty;
            }
            return thumbNails.LastOrDefault();
        }

        #endregion
    }
}
