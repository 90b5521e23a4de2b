/*
 * Loads a feature tree into client-side nodes and answers browse and image queries against it.
 * Initialize must run first: GetFeatureTree reads a valid cache file or, failing that, fetches the
 * tree from the rule engine service, converts it with BuildClientFeatureTree and writes the cache
 * on a background task. FindItems then maps tree nodes to ItemCategory, ItemGroup and Item
 * objects. FindImage resolves a node's image ID and downloads the data through the file service
 * client. The settings live in a static field, so every instance uses whichever settings were
 * given to the most recently constructed one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Serialization;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;

namespace MiviNor.Client.Services.Proxy
{
    public class RuleBuilderClient : IDisposable, IRuleBuilderClient
    {
        #region Instance fields
        #region Public Properties

        /// <summary>
        /// Read through MiviNorClient on every access rather than stored here.
        /// </summary>
        public IRuleEngineServiceClient RuleEngineServiceClient
        {
            get => MiviNorClient.RuleEngineServiceClient;
        }

        public IMiviNorClient MiviNorClient { get; private set; }

        /// <summary>
        /// Gets the ClientIFeatureTree of the RuleBuilder as a ClientIFeatureTree.
        /// </summary>
        public ClientFeatureTree ClientFeatureTree { get => _clientIFeatureTree; }

        public IApplicationSettings ApplicationSettings { get => _applicationSettings; }

        #endregion

        #region Private Members

        private ClientFeatureTree _clientIFeatureTree;
        /// <summary>
        /// Static, yet assigned in each constructor, so a new instance replaces the settings that
        /// all existing instances see.
        /// </summary>
        private static IApplicationSettings _applicationSettings;

        private bool _invokeBeginSession;
        /// <summary>
        /// Set once a tree load has finished. FindItems, FindImageId and FindImage throw
        /// ClientException while it is false.
        /// </summary>
        private bool _initialized;

        private bool _disposed;

        #endregion
        #endregion

        #region Instance Constructors
        /// <summary>
        /// Initializes the RuleBuilder instance
        /// </summary>
        /// <param name="applicationSettings"> the MCUD settings i.e. DBInfo, DownloadPath, Service Version Id</param>
        /// <param name="servicesSession">Gets the session information if the BeginSession() is already called.</param>
        public RuleBuilderClient(IApplicationSettings applicationSettings, IServicesSession servicesSession)
        {
            _applicationSettings = applicationSettings;
            // Only the session's CloudClient is kept; the session object itself is not stored.
            MiviNorClient = servicesSession.CloudClient;
        }

        #endregion

        /// <summary>
        /// Without forceReload, a second call returns at once. With forceReload, the cache file is
        /// deleted first, so GetFeatureTree has to fetch from the service, and the tree is rebuilt
        /// even on an initialized instance.
        /// </summary>
        public void Initialize(string treeCacheFilePath, FeatureType featureType, bool forceReload = false)
        {
            if (forceReload)
            {
                if(File.Exists(treeCacheFilePath))
                    File.Delete(treeCacheFilePath);
            }
            else
            {
                if (_initialized)
                    return;
            }
               
            // If GetFeatureTree throws, the exception leaves before _initialized is set, so a
            // first call leaves the instance uninitialized.
            _clientIFeatureTree = GetFeatureTree(treeCacheFilePath, featureType, _applicationSettings);

            _initialized = true;
        } 

        public void DumpRuleData()
        {
            // Passes the stored static settings to the rule engine client.
            MiviNorClient.RuleEngineServiceClient.DumpRuleData(_applicationSettings);
        }

        #region Logger

        public void Log(string context, Exception ex)
        {
            Logger.Current.Log(context, ex);
        }

        public void Log(string context, string message)
        {
            Logger.Current.Log(context, message);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns all the objects of an item asynchronously
        /// </summary>
        /// <param name="item"> The item for which all objects needs to be retrieved
        /// If item is null, returns all the objects of the root of IFeatureTree
        /// If item.ID = 0 or item type is unknown, raises an exception </param>
        public List<ItemBase> FindItems(ItemBase item)
        {
            if (!_initialized)
                throw new ClientException("Initialize the ToolSelector before using it.");
            
            return FindItemsHelper(item);
        }

        private List<ItemBase> FindItemsHelper(ItemBase item)
        {
            // A null item becomes a nameless category for the root ID. The lookup therefore goes
            // by RootNodeId, and the root's children come back as groups or categories.
            if (item == null)
                item = new ItemCategory(null, _clientIFeatureTree.RootNodeId);
            // Only 0 is rejected. A negative ID passes, skips the ID lookup in FindTreeNode and
            // falls back to a name lookup.
            if (item.ID == 0)
                throw new ClientException("Item ID was 0 for Find Items!!!");

            return (_clientIFeatureTree == null) ? null : FindFeatureItems(item);
        }

        /// <summary>
        /// Returns the node's FeatureImageId as text formatted with the invariant culture, so the
        /// result does not vary with the current locale. The imageType argument plays no part in
        /// the result.
        /// </summary>
        private string FindIFeatureTreeNodeImageId(ClientFeatureTreeNode productNode, ImageType imageType)
        {
            if (!_initialized)
                throw new ClientException("Initialize the RuleBuilder before using it.");
            return productNode.FeatureImageId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the Image Id for an Item
        /// </summary>
        /// <param name="item"></param>
        /// <param name="imageType"> image type to retrieve like Blank shape, color shape, product image. </param>
        /// <returns></returns>
        public string FindImageId(ItemBase item, ImageType imageType)
        {
            if (!_initialized)
                throw new ClientException("Initialize the ToolSelector before using it.");
            
            // A null node, when neither the ID nor the name matches, makes this return null.
            ClientFeatureTreeNode node = FindTreeNode(item);
            return node != null ? FindIFeatureTreeNodeImageId(node, imageType) : null;
        }

        public IVersionInformation GetWebServiceVersion()
        {
            return MiviNorClient.Session.VersionInformation;
        }

        /// <summary>
        /// When applicationSettings is null, the shared static settings are used. A null or empty
        /// image ID returns null without calling the file service, and the date returned through
        /// imageExistsSince is discarded.
        /// </summary>
        public MemoryStream FindImage(ItemBase item, ImageType imageType, IApplicationSettings applicationSettings = null, Brand brand = Brand.MiviNor)
        {
            if (!_initialized)
                throw new ClientException("Initialize the ToolSelector before using it.");            
            
            MemoryStream memoryStream = null;
            if (applicationSettings == null)
                applicationSettings = _applicationSettings;
            string imageId = FindImageId(item, imageType);

            if (!String.IsNullOrEmpty(imageId))
            {
                DateTime? imageExistsSince;
                memoryStream = MiviNorClient.FileServiceClient.DownloadData(applicationSettings, brand, imageId, out imageExistsSince);                
            }

            return memoryStream;
        }

        #endregion

        #region IDisposable Support
        /// <summary>
        /// When _invokeBeginSession is false, this does nothing, including leaving finalization
        /// alone.
        /// </summary>
        public void Dispose()
        {
            if (_invokeBeginSession)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// _disposed is set only after the client is disposed, so repeated calls dispose
        /// MiviNorClient at most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_invokeBeginSession)
                {
                    MiviNorClient.Dispose();
                    _disposed = true;
                }
            }
        }
        #endregion


        #region Helper Functions

        /// <summary>
        /// Looks up by ID only when the ID is positive. If that finds nothing, it retries by Name
        /// for ItemCategory and ItemGroup. A plain Item has no name, so it is found by ID alone.
        /// For example, ItemCategory("Drills", -1) skips the ID lookup and is found by the name
        /// "Drills".
        /// </summary>
        private ClientFeatureTreeNode FindTreeNode(ItemBase item)
        {
            ClientFeatureTreeNode node = null;
            if (item.ID > 0)
                node = _clientIFeatureTree.FindTreeNodeGivenObjectId(item.ID);
            if (node == null)
            {
                string pName = null;
                if (item is ItemCategory)
                    pName = (item as ItemCategory).Name;
                else if (item is ItemGroup)
                    pName = (item as ItemGroup).Name;
                if (!string.IsNullOrEmpty(pName))
                    node = _clientIFeatureTree.FindTreeNodeGivenName(pName);
            }
            return node;
        }

        /// <summary>
        /// An Item that is neither a category nor a group, or an item whose node is not found,
        /// yields an empty list.
        /// </summary>
        private List<ItemBase> FindFeatureItems(ItemBase item)
        {
            List<ItemBase> items = new List<ItemBase>();

            ClientFeatureTreeNode node = FindTreeNode(item);

            if (node != null)
            {
                // For a category, a child whose own children (if any) are all leaves becomes a group
                // already filled with those children as Items; any other child becomes a category to
                // browse further.
                if (item is ItemCategory)
                {
                    foreach (ClientFeatureTreeNode tn in node.ClassNodes)
                    {
                        ItemBase pv = null;

                        // Trace: category child B has children C and D, and neither has children,
                        // so B becomes a group holding Items C and D. Child E has child F, which
                        // has its own child, so E becomes a category. A child with no children
                        // passes All trivially and becomes an empty group.
                        if (tn.ClassNodes.All(child => child.ClassNodes.Count == 0))
                        {
                            var ps = FindFeaturesInCacheOrInWebService(tn);
                            ItemGroup pvTemp = new ItemGroup(tn.NodeName, tn.ID);
                            pv = pvTemp;
                            pvTemp.SubItems.AddRange(ps);
                        }

                        if (pv == null)
                        {
                            pv = new ItemCategory(tn.NodeName, tn.ID);
                        }
                        items.Add(pv);
                    }
                }
                else if (item is ItemGroup)
                {
                    // For a group, each direct child of its node is returned as an Item.
                    var values = FindFeaturesInCacheOrInWebService(node);
                    items.AddRange(values);
                }
            }
            return items;
        }

        /// <summary>
        /// Builds one Item per direct child ID from the in-memory tree, with no service call. A
        /// node without children gives an empty sequence.
        /// </summary>
        private static IEnumerable<ItemBase> FindFeaturesInCacheOrInWebService(ClientFeatureTreeNode node)
        {
            List<Item> values = new List<Item>();

            if (node.ClassNodes.Count > 0)
            {
                values.AddRange(node.ClassNodes.Select(childNode => new Item(childNode.ID)));
            }

            return values;
        }

        #endregion []

        #region Serialization

        /// <summary>
        /// Deserializes the IFeatureTree_internal from the cache file, if not found, it tries to fetches the IFeatureTree_internal WebService
        /// and serializes to the cache file
        /// </summary>
        /// <param name="treeCacheFilePath">Path to the cache file</param>
        private ClientFeatureTree GetFeatureTree(string treeCacheFilePath, FeatureType featureType, IApplicationSettings applicationSettings)
        {
            IFeatureTree dataContractFeatureTree = null;
            ClientFeatureTree clientTreeToRet = null;

            try
            {
                bool deleteInvalidCacheFile = false;
                // The cache is used only when IsCacheFileValid accepts it against
                // ClientFeatureTree.LastFileSerializationFormatChangeUtc. A null result from
                // Deserialize also falls through to the service fetch.
                if (ClientTreeSerializationExtensions.IsCacheFileValid<ClientFeatureTree>(treeCacheFilePath, ClientFeatureTree.LastFileSerializationFormatChangeUtc) && !deleteInvalidCacheFile)
                {
                    clientTreeToRet = ClientTreeSerializationExtensions.Deserialize<ClientFeatureTree>(treeCacheFilePath);
                }
                
                if (clientTreeToRet == null)
                {
                    dataContractFeatureTree = RuleEngineServiceClient.GetFeatureTree(_applicationSettings, featureType);

                    if (dataContractFeatureTree != null)
                    {
                        clientTreeToRet = BuildClientFeatureTree(dataContractFeatureTree);
                    }

                    // The cache write is started and not awaited. The tree is returned before the
                    // file exists, and exceptions from the write are not caught by this try block.
                    if (clientTreeToRet != null)
                    {
                        // Fire and forget
                        Task.Factory.StartNew(() => clientTreeToRet.Serialize(treeCacheFilePath));
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing after logging lets Initialize see the failure and leave _initialized
                // unchanged.
                Logger.Current.Log(LogMessageType.Error, context: "RuleEngine", ex: ex);
                throw;
            }

            return clientTreeToRet;
        }

        /// <summary>
        /// Works in two passes over the server nodes. The first pass creates one client node per
        /// distinct ObjectId. The second pass links superclass and subclass references. If
        /// RootNodeId is not among the nodes, the root assignment between the passes throws
        /// KeyNotFoundException.
        /// </summary>
        private ClientFeatureTree BuildClientFeatureTree(IFeatureTree serverTree)
        {
            ClientFeatureTree clientTreeToRet = new ClientFeatureTree();

            // set the root node
            clientTreeToRet.RootNodeId = serverTree.RootNodeId;

            // create a {feature ID:client tree node} dictionary for ease of access (for next step)
            Dictionary<long, ClientFeatureTreeNode> featureIdToClientTreeNode = clientTreeToRet.FeatureIdToTreeNode;
            foreach (IFeatureTreeNode serverTn in serverTree.Nodes)
            {
                ClientFeatureTreeNode clientTn = null;
                // When ObjectIds repeat, only the first occurrence's name, image, description,
                // rule and sequence values are kept.
                if (!featureIdToClientTreeNode.ContainsKey(serverTn.ObjectId))
                {
                    clientTn = new ClientFeatureTreeNode(clientTreeToRet, serverTn.ObjectId);

                    featureIdToClientTreeNode.Add(serverTn.ObjectId, clientTn);
                    // assign node properties from server node
                    clientTn.NodeName = serverTn.FeatureClassName;
                    clientTn.FeatureImageId = serverTn.FeatureImageId;
                    clientTn.FeatureDescription = serverTn.FeatureDescription;
                    clientTn.FeatureRuleId = serverTn.RuleId;
                    clientTn.SequenceCount = serverTn.SequenceCount;
                }
            }

            // set the root node (featureIdToClientTreeNode has all the entries from previous loop)
            clientTreeToRet.RootNode = featureIdToClientTreeNode[clientTreeToRet.RootNodeId];

            // for each node, assign the subclass - superclass relationships using ObjectIdPairs

            foreach (IFeatureTreeNode tn in serverTree.Nodes)
            {
                // In each pair, FirstId is the superclass and SecondId the subclass; every node
                // scans all pairs. For example, with pairs (1,5), (1,6) and (5,9), node 1 gets
                // ClassIds [5,6], node 5 gets SuperclassId 1 and ClassIds [9], and node 9 gets
                // SuperclassId 5.
                IEnumerable<IObjectIdPair> sclass = serverTree.SuperclassToClass;
                ClientFeatureTreeNode node = null;

                //Guard against bad data in the tree
                if (featureIdToClientTreeNode.ContainsKey(tn.ObjectId))
                {
                    node = featureIdToClientTreeNode[tn.ObjectId];

                    // SingleOrDefault gives 0 when no pair names this node as a subclass. It
                    // throws InvalidOperationException when more than one pair does.
                    node.SuperclassId = sclass
                        .Where(objP => objP.SecondId == tn.ObjectId)
                        .Select(objP => objP.FirstId)
                        .SingleOrDefault();

                    node.ClassIds = sclass
                        .Where(objP => objP.FirstId == tn.ObjectId)
                        .Select(objP => objP.SecondId)
                        .ToList();

                    // A SuperclassId of 0, or one with no created node, leaves SuperclassNode
                    // unset.
                    if (node.SuperclassId > 0 && featureIdToClientTreeNode.ContainsKey(node.SuperclassId))
                        node.SuperclassNode = featureIdToClientTreeNode[node.SuperclassId];

                    // ClassNodes follows the order of the pairs. IDs without a created node are
                    // dropped, so it can be shorter than ClassIds.
                    node.ClassNodes = new List<ClientFeatureTreeNode>();

                    foreach (var classId in node.ClassIds)
                    {
                        if (featureIdToClientTreeNode.ContainsKey(classId))
                            node.ClassNodes.Add(featureIdToClientTreeNode[classId]);
                    }
                }
            }

            return clientTreeToRet;
        }
        #endregion
    }
}
