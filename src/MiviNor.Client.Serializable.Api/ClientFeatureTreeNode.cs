using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Serializable.Types;
using MiviNor.Interface;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// The idea here is to store all calls to the Mcql data base into a dictionary of dictionaries. The first one will be of &lt;ClientCacheID, Dictionary&lt;Calloutobjs, Callouts&gt;&gt; 
    /// and the second will be of &lt;ItemBase, Dictionary&lt;string, string&gt;&gt; To add, get and remove values from either of these members, we intercept all calls in the "GET"
    /// portion of the feature tree.
    /// 
    /// The gets that I am populating the dictionary from are two different calls. One will let me get the "Dictionary&lt;string, string&gt;" part of the 
    /// Dictionary&lt;ClientCacheID, Dictionary&lt;Calloutobjs, Callouts&gt;&gt; dictionary through the "GetPivotCalloutValues";
    /// 
    /// The second is; for each calloutobj key in the returned "Calloutobjs" dictionary we will call "CalloutEx" 
    /// to get the dictionary&lt;ItemBase, Dictionary&lt;string, string&gt;&gt; part of the Dictionary&lt;ClientCacheID, Dictionary&lt;Calloutobjs, Callouts&gt;&gt; dictionary.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientFeatureTreeNode : ClientTreeNode
    {
        /// <summary>
        /// Reference back to the parent tree.
        /// </summary>
        [ProtoBuf.ProtoMember(5, AsReference = true)] public ClientFeatureTree ParentClientTree;

        /// <summary>
        /// protobuf-net uses this constructor on load, so collections absent from the stream still
        /// exist. This covers ClassNodes and ClassIds too, which the other constructor leaves null.
        /// </summary>
        public ClientFeatureTreeNode()
        {
            FeaturePropertyIdToGroupId = new ObjectIdPairEnumerable();
            FeaturePropertyIdToCallOut = new Dictionary<int, string>();
            FeatureGroupIdToGroupName = new Dictionary<long, string>();
            ClassNodes = new List<ClientFeatureTreeNode>();
            ClassIds = new List<long>();
        }

        /// <summary>
        /// ClassIds and ClassNodes stay null on this path until assigned.
        /// </summary>
        public ClientFeatureTreeNode(ClientFeatureTree parentClientTree, long nodeId) : base(nodeId)
        {
            ParentClientTree = parentClientTree;
            FeaturePropertyIdToCallOut = new Dictionary<int, string>();
            FeatureGroupIdToGroupName = new Dictionary<long, string>();
            FeaturePropertyIdToGroupId = new ObjectIdPairEnumerable();
        }

        /// <summary>
        /// The objectId of the Super Class defined for this Feature Tree branch.
        /// </summary>
        [ProtoBuf.ProtoMember(1)] public long SuperclassId { get; set; }

        /// <summary>
        /// The list of objectIds for each of the classes defined for this Feature Tree branch.
        /// </summary>
        [ProtoBuf.ProtoMember(2)] public List<long> ClassIds { get; set; }

        /// <summary>
        /// Reference to the SuperClass node.
        /// </summary>
        [ProtoBuf.ProtoMember(3, AsReference = true)] public ClientFeatureTreeNode SuperclassNode { get; set; }

        /// <summary>
        /// List of references to the class nodes for this Feature Tree branch.
        /// </summary>
        [ProtoBuf.ProtoMember(4, AsReference = true)] public List<ClientFeatureTreeNode> ClassNodes { get; set; }

        /// <summary>
        /// Description of the feature.
        /// </summary>
        [ProtoBuf.ProtoMember(6)] public string FeatureDescription { get; set; }

        /// <summary>
        /// Id of the property and its assocatiated callout description.
        /// </summary>
        [ProtoBuf.ProtoMember(7)] public Dictionary<int, string> FeaturePropertyIdToCallOut { get; set; }

        /// <summary>
        /// An ObjectIdPairEnumerable that stores the FeatureGroupId and the associated FeaturePropertyId pair.
        /// </summary>
        [ProtoBuf.ProtoMember(8, AsReference = true)] public ObjectIdPairEnumerable FeaturePropertyIdToGroupId { get; set; }

        /// <summary>
        /// A dictionary containing the group property Ids and the associated group name.
        /// </summary>
        [ProtoBuf.ProtoMember(9)] public Dictionary<long, string> FeatureGroupIdToGroupName { get; set; }

        /// <summary>
        /// Feature Image Id.
        /// </summary>
        [ProtoBuf.ProtoMember(10)] public int FeatureImageId { get; set; }

        /// <summary>
        /// FeatureRule ID
        /// </summary>
        [ProtoBuf.ProtoMember(11)] public int FeatureRuleId { get; set; }

        /// <summary>
        /// Sequence Number.
        /// </summary>
        [ProtoBuf.ProtoMember(12)] public int SequenceCount { get; set; }

        // Node Cache

        /// <summary>
        /// Enable or disable caching on this node (and subnodes) globally, e.g. if the node holds an enormous amount of data.
        /// </summary>
        [ProtoBuf.ProtoMember(13)] public bool CacheEnabled = true;

        /// <summary>
        /// Stores cached children count
        /// </summary>
        [ProtoBuf.ProtoMember(14)]
        public Dictionary<ClientCacheID, long> CacheChildCount = new Dictionary<ClientCacheID, long>();

        /// <summary>
        /// Stores cached children items (objectIds) e.g. per this cache item go here and query objectIds where {this query}
        /// </summary>
        [ProtoBuf.ProtoMember(15)]
        public Dictionary<ClientCacheID, IList<long>> CacheChildItems = new Dictionary<ClientCacheID, IList<long>>();

        /// <summary>
        /// This callout cache has no lock and no setter or getter in this class. Callers touch the
        /// dictionary directly.
        /// </summary>
        [ProtoBuf.ProtoMember(16)]
        public Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>> CacheCalloutTable =
            new Dictionary<ClientCacheID, Dictionary<ItemBase, Dictionary<string, string>>>();

        /// <summary>
        /// The list is a snapshot copy. Later changes to the group map do not show up in it.
        /// </summary>
        public IEnumerable<string> ListPropertyGroupNames()
        {
            return (from gIdgNm in FeatureGroupIdToGroupName select gIdgNm.Value).ToList();
        }

        public IEnumerable<long> ListPropertyGroupIds()
        {
            return (from gIdgNm in FeatureGroupIdToGroupName select gIdgNm.Key).ToList();
        }

        /// <summary>
        /// This returns 0 when no group has the name, and throws when several groups share it.
        /// </summary>
        public long GetGroupIdGivenName(string groupName)
        {
            return (from gIdgNm in FeatureGroupIdToGroupName where gIdgNm.Value == groupName select gIdgNm.Key)
                .SingleOrDefault();
        }

        public string GetGroupNameGivenId(long groupId)
        {
            string result = null;
            if (FeatureGroupIdToGroupName.ContainsKey(groupId))
            {
                result = FeatureGroupIdToGroupName[groupId];
            }

            return result;
        }

        /// <summary>
        /// FirstId holds the property id and is narrowed to int. SecondId holds the group id.
        /// </summary>
        public IEnumerable<int> ListGroupProperties(long groupId)
        {
            return
                (FeaturePropertyIdToGroupId.Where(pIdGId => pIdGId.SecondId == groupId)
                    .Select(pIdGId => (int) pIdGId.FirstId)).ToList();
        }

        /// <summary>
		/// Awaiting execution count for the cached node.
		/// </summary>
		private readonly object _cacheChildCountLock = new object();

        /// <summary>
        /// Awaits excution "cached child items" for the cached node.
        /// </summary>
        private readonly object _cacheChildItemsLock = new object();

        /// <summary>
        /// Tries to obtain current cached child count based on query information.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="count">Current value of child count.</param>
        /// <returns>Whether current cached information retrieval was successful or not.</returns>
        public bool TryGetChildCount(ClientCacheID key, out long count)
        {
            // Readers and writers of CacheChildCount share this lock. Code that replaces the
            // dictionary itself does not take it.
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
            // A miss reports a count of 0, so a caller must check the return value rather than the
            // count.
            count = 0;

            return false;
        }

        /// <summary>
        /// Tries to obtain current cached list of child items based on query information.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="obIds">Current value of child items.</param>
        /// <returns>Whether current cached information retrieval was successful or not.</returns>
        public bool TryGetChildIds(ClientCacheID key, out IEnumerable<long> obIds)
        {
            lock (_cacheChildItemsLock)
            {
                if (CacheChildItems != null)
                {
                    if (CacheChildItems.ContainsKey(key))
                    {
                        // The stored list itself is handed out, not a copy. Callers can modify the
                        // cached entry.
                        obIds = CacheChildItems[key];

                        return true;
                    }
                }
            }
            obIds = null;

            return false;
        }

        /// <summary>
        /// Sets cached node information with a result list from a query.
        /// </summary>
        /// <param name="key">Query information.</param>
        /// <param name="objIds">Results from query of child items.</param>
        public void SetCacheChildIds(ClientCacheID key, IEnumerable<long> objIds)
        {
            // The checks before the lock read the field unlocked. Disabled caching makes the call
            // a silent no-op.
            if (CacheChildItems == null)
            {
                return;
            }
            if (!CacheEnabled)
            {
                return;
            }
            lock (_cacheChildItemsLock)
            {
                if (CacheChildItems.ContainsKey(key))
                {
                    // ToList copies the input, so later changes to the caller's sequence do not
                    // reach the cache. A null objIds throws ArgumentNullException.
                    CacheChildItems[key] = objIds.ToList();
                }
                else
                {
                    CacheChildItems.Add(key, objIds.ToList());
                }
            }
        }
    }
}
