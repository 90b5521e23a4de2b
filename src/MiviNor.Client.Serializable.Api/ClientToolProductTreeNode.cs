using MiviNor.Client.Serializable.Types;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// This node via like its internal mutex and the ParentNodeIds/ChildNodeIds field should be thread safe.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientToolProductTreeNode : ClientTreeNode
    {

        /// <summary>
        /// Only this constructor initializes the lists and TechnicalDocsUrls. Nodes built with an
        /// id get none of these beyond the field initializers.
        /// </summary>
        public ClientToolProductTreeNode()
        {
            ChildNodeIds = new List<long>();
            ChildNodes = new List<ClientToolProductTreeNode>();
            ParentNodeIds = new List<long>();
            ParentNodes = new List<ClientToolProductTreeNode>();
            CacheChildCount = new Dictionary<ClientCacheID, long>();
            LogicalChildren = new List<long>();
            // These assignments repeat the field initializers and produce fresh empty caches.
            _cacheChildItems = new Dictionary<ClientCacheID, IList<long>>();
            _cacheCalloutTable = new Dictionary<ClientCacheID, INodeCallOutChildrenProperties>();
            _cacheFilters = new Dictionary<ClientCacheID, IGroupedFilters>();
            TechnicalDocsUrls = new Dictionary<TechnicalDocType, string>();
        }

        /// <summary>
        /// ParentNodeIds, ChildNodeIds, ParentNodes, ChildNodes and LogicalChildren stay null here.
        /// So does TechnicalDocsUrls. Callers must assign them before use.
        /// </summary>
        public ClientToolProductTreeNode(long nodeId)
            : base(nodeId)
        {
        }

        /// <summary>
        /// The Ids (ObjectIds, per ObjectCoder) of the parent nodes; nodes that are one level up on the tree.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public IList<long> ParentNodeIds { get; set; }

        /// <summary>
        /// The Ids (ObjectIds, per ObjectCoder) of the child nodes; nodes that are one level down on the tree.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public IList<long> ChildNodeIds { get; set; }

        /// <summary>
        /// A list of references to the parent nodes (via the protobuf indexes).
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true, AsReference = true)]
        public IList<ClientToolProductTreeNode> ParentNodes { get; set; }

        /// <summary>
        /// A list of references to the child nodes (via the protobuf indexes).
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = true, AsReference = true)]
        public IList<ClientToolProductTreeNode> ChildNodes { get; set; }

        /// <summary>
        /// Enable or disable caching on this node (and subnodes) globally, e.g. if the node holds an enormous amount of data.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = true)]
        public bool CacheEnabled = true;

        /// <summary>
        /// Stores cached children count, but in a place that we can serialize.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = true)]
        public Dictionary<ClientCacheID, long> CacheChildCount = new Dictionary<ClientCacheID, long>();

        /// <summary>
        /// Setting used to distinguish leaf nodes in the tree and all other nodes. A leaf node has no children.
        /// </summary>
        [ProtoBuf.ProtoMember(7)] public bool IsTerminalNode { get; set; }

        /// <summary>
        /// For the buying decision logic card we need to show 3-5 custom descriptions(description bullets) about the part
        /// </summary>
        [ProtoBuf.ProtoMember(8)] public IList<string> DescriptionBullets { get; set; }

        /// <summary>
        /// Stores the list of the logical children that can selection within a recordset that is just currently part physical children (purple links).
        /// Replc (replacement thing), various help docs. You can see the help links on the mivinor product tree SCS station (database station)
        /// </summary>
        [ProtoBuf.ProtoMember(9)] public IList<long> LogicalChildren { get; set; }

        /// <summary>
        /// The logical level in the product tree as defined by ToolingTreeNodeLevel (TL1, 2.. 8).
        /// The help level ids are (HL/H1/H2/etc..); (PL/P1/P2/etc...); (CL/C1/C2/etc..).
        /// </summary>
        [ProtoBuf.ProtoMember(10)] public long LogicalLevel { get; set; }

        /// <summary>
        /// Image IDs can vary for every node and for every node's Parent. Therefore we store all possible ImageIds
        /// in the first list, the the second list is organized per the NodeImageType enum values. They are:
        /// Square Thumbnail = 0,Rectangle Thumbnail, ProductPageContextImage, ProductPageImage,
        /// SolutionBundleImage, ContextSearchThumbnail, SearchThumbnail, ContextNav2Image, Nav2Image
        /// </summary>
        [ProtoBuf.ProtoMember(11)] public Dictionary<NodeImageType,  IList<string>> ImageTypeToId { get; set; }

        /// <summary>
        /// All types of technical manual urls for a node: CAD, Laser and Profile.
        /// </summary>
        [ProtoBuf.ProtoMember(12)] public Dictionary<TechnicalDocType, string> TechnicalDocsUrls { get; set; }

        /// <summary>
        /// The child node ids are cached for each data dimension. We use the ClientCacheId as the
        /// key into the Dictionary.
        /// </summary>
        private readonly Dictionary<ClientCacheID, IList<long>> _cacheChildItems = new Dictionary<ClientCacheID, IList<long>>();

        /// <summary>
        /// There is also a table of STIX, STAX, SPUN, LTAX etc callout values for unique queries that are cached in
        /// from the text (e.g. Call_out_1_rapids, Call_out_1_red_dot_geometry etc) stored per the
        /// text string attribute to value.
        /// The child node ids are cached for each data dimension. We use the ClientCacheId as the
        /// key into the Dictionary.
        /// </summary>
        private readonly Dictionary<ClientCacheID, INodeCallOutChildrenProperties> _cacheCalloutTable =
            new Dictionary<ClientCacheID, INodeCallOutChildrenProperties>();

        /// <summary>
        /// The filters are cached for each data dimension. We use the ClientCacheId as the
        /// key into the Dictionary.
        /// </summary>
        private readonly Dictionary<ClientCacheID, IGroupedFilters> _cacheFilters = new Dictionary<ClientCacheID, IGroupedFilters>();

        /// <summary>
        /// Awaits excution of the "cached filters" for the cached node.
        /// </summary>
        readonly object _cacheFiltersLock = new object();

        /// <summary>
        /// Awaiting execution count for the cached node.
        /// </summary>
        readonly object _cacheChildCountLock = new object();

        /// <summary>
        /// Awaits excution "cached child items" for the cached node.
        /// </summary>
        readonly object _cacheChildItemsLock = new object();

        /// <summary>
        /// Awaits execution "cached callout table" for the cached node.
        /// </summary>
        readonly object _cacheCalloutTableLock = new object();

        /// <summary>
        /// Sets the cached information (callout table) based on a query and a dictionary of information sent from ClientTools.
        /// Stores values instead of returns.
        /// </summary>
        /// <param name="clientCacheId">Query information.</param>
        /// <param name="calloutValueTable">Dictionary containing information sent from back-end via ClientIToolProducts query.</param>
        public void SetCacheCalloutValueTable(ClientCacheID clientCacheId,
            INodeCallOutChildrenProperties calloutValueTable)
        {
            // The first stored table for a key wins, and later calls with the same key are
            // ignored. This differs from the child count and child id setters, which overwrite.
            if (_cacheCalloutTable == null)
            {
                return;
            }
            if (!CacheEnabled)
            {
                return;
            }
            lock (_cacheCalloutTableLock)
            {
                if (!_cacheCalloutTable.ContainsKey(clientCacheId))
                {
                    _cacheCalloutTable.Add(clientCacheId, calloutValueTable);
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="SetCacheCalloutValueTable"/>
        /// </summary>
        public void SetCacheFilters(ClientCacheID clientCacheId, IGroupedFilters filters)
        {
            if (_cacheFilters == null)
            {
                return;
            }
            if (!CacheEnabled)
            {
                return;
            }

            lock (_cacheFiltersLock)
            {
                if (!_cacheFilters.ContainsKey(clientCacheId))
                {
                    // The filters are cloned so later changes by the caller do not alter the
                    // cache. A filters value that is not ICloneable throws InvalidCastException,
                    // and a null value throws NullReferenceException.
                    _cacheFilters.Add(clientCacheId, ((ICloneable) filters).Clone() as IGroupedFilters);
                }
            }
        }

        /// <summary>
        /// Sets cached node information with a result list from a query.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="count">Results from query of child count.</param>
        public void SetCacheChildCount(ClientCacheID key, long count)
        {
            // Updates are skipped when caching is disabled, but TryGetChildCount still returns
            // entries stored earlier.
            if (CacheChildCount == null)
            {
                return;
            }
            if (!CacheEnabled)
            {
                return;
            }
            lock (_cacheChildCountLock)
            {
                if (CacheChildCount.ContainsKey(key))
                {
                    CacheChildCount[key] = count;
                }
                else
                {
                    CacheChildCount.Add(key, count);
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="SetCacheCalloutValueTable"/>
        /// </summary>
        public void SetCacheChildIds(ClientCacheID key, List<long> objIds)
        {
            if (_cacheChildItems == null)
            {
                return;
            }
            if (!CacheEnabled)
            {
                return;
            }
            lock (_cacheChildItemsLock)
            {
                if (_cacheChildItems.ContainsKey(key))
                {
                    // The cache holds a read-only wrapper over the caller's list, not a copy.
                    // Later changes the caller makes to objIds show through.
                    _cacheChildItems[key] = objIds.AsReadOnly();
                }
                else
                {
                    _cacheChildItems.Add(key, objIds.AsReadOnly());
                }
            }
        }

        /// <summary>
        /// Returns the child nodes of this tree object.
        /// </summary>
        public IEnumerable<ClientToolProductTreeNode> GetChildren()
        {
            return ChildNodes;
        }

        /// <summary>
        /// Tries to obtain current cached child count based on query information.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="count">Current value of child count.</param>
        /// <returns>Whether current cached information retrieval was successful or not.</returns>
        public bool TryGetChildCount(ClientCacheID key, out long count)
        {
            lock (_cacheChildCountLock)
            {
                if (CacheChildCount != null)
                {
                    if (CacheChildCount.ContainsKey(key))
                    {
                        count = CacheChildCount[key];
                        return true;
                    }
                }
            }
            count = 0;
            return false;
        }

        /// <summary>
        /// Unlike SetCacheChildCount, this ignores CacheEnabled and always reports true. That
        /// includes when the dictionary is null and nothing was stored.
        /// </summary>
        public bool AddToChildCount(ClientCacheID key, long count)
        {
            lock (_cacheChildCountLock)
            {
                if (CacheChildCount != null)
                {
                    if (CacheChildCount.ContainsKey(key))
                    {
                        // An absent key starts from the added amount rather than from a queried
                        // count.
                        CacheChildCount[key] += count;
                    }
                    else
                    {
                        CacheChildCount.Add(key, count);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only child count values are listed, space separated and in dictionary order, without
        /// their keys.
        /// </summary>
        public string GetAllCache()
        {
            var result = new System.Text.StringBuilder();
            lock (_cacheChildCountLock)
            {
                if (CacheChildCount != null)
                {
                    foreach (var key in CacheChildCount.Keys)
                    {
                        result.Append(CacheChildCount[key].ToString() + " ");
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Tries to obtain current cached list of child items based on query information.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="obIds">Current value of child items.</param>
        /// <returns>Whether current cached information retrieval was successful or not.</returns>
        public bool TryGetChildIds(ClientCacheID key, out List<long> obIds)
        {
            lock (_cacheChildItemsLock)
            {
                if (_cacheChildItems != null)
                {
                    if (_cacheChildItems.ContainsKey(key))
                    {
                        // ToList returns a copy, so callers cannot change the cached list through
                        // the result.
                        obIds = _cacheChildItems[key].ToList();
                        return true;
                    }
                }
            }
            obIds = null;
            return false;
        }

        /// <summary>
        /// Tries to obtain current cached callout values (important for filtering free lunch and
        /// STIX and other important callout values).
        /// </summary>
        /// <param name="key">Items currently in the ProductTreeNode.</param>
        /// <param name="calloutValueTable"></param>
        /// <returns>Current value of call out values.</returns>
        public bool TryGetCalloutValueTable(ClientCacheID key, out INodeCallOutChildrenProperties calloutValueTable)
        {
            lock (_cacheCalloutTableLock)
            {
                if (_cacheCalloutTable != null)
                {
                    if (_cacheCalloutTable.ContainsKey(key))
                    {
                        // The stored table instance itself is returned, not a copy.
                        calloutValueTable = _cacheCalloutTable[key];
                        return true;
                    }
                }
            }
            calloutValueTable = null;
            return false;
        }

        /// <summary>
        /// Tries to obtain current cached filters based on query information.
        /// </summary>
        /// <param name="key">Items currently in the ProductTreeNode.</param>
        /// <param name="filters"></param>
        /// <returns>Whether current cached information retrieval was successful or not.</returns>
        public bool TryGetFilters(ClientCacheID key, out IGroupedFilters filters)
        {
            lock (_cacheFiltersLock)
            {
                if (_cacheFilters != null)
                {
                    if (_cacheFilters.ContainsKey(key))
                    {
                        // This returns the stored clone itself. Changes the caller makes to it
                        // alter the cached filters.
                        filters = _cacheFilters[key];
                        return true;
                    }
                }
            }
            filters = null;
            return false;
        }
    }
}
