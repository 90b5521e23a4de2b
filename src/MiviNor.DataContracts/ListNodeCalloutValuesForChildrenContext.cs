/*
 * Request context for fetching callout values for the children of a tree node. It carries a
 * culture name, the node id, tool item ids, a query string, extra property ids as one string and
 * an inactive-support flag. It can also carry an object id, a filter context and an assembly
 * connection context. The constructor stores each argument in its property and builds a concrete
 * QueryContextFields from the interface argument.
 */
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ListNodeCalloutValuesForChildrenContext
    {
        /// <summary>
        /// The last three parameters default to null. Apart from the query fields, arguments are
        /// stored as given, so the ToolItemIds list is the caller's own list: later changes to that
        /// list show here.
        /// </summary>
        public ListNodeCalloutValuesForChildrenContext(IQueryContextFields queryContextFields, string cultureName, long withinNodeId,
            List<long> toolItemIds, string queryString, string additionalPropIds, bool includeInActiveCstSupport, long? optionalMsObjectId = null, ClientFilterContext filterContext = null,
            AssemblyConnectionContext assemblyConnectionContext = null)
        {
            QueryContextFields = new QueryContextFields(queryContextFields);
            CultureName = cultureName;
            WithinNodeId = withinNodeId;
            ToolItemIds = toolItemIds;
            QueryString = queryString;
            AdditionalPropIds = additionalPropIds;
            IncludeInActiveCstSupport = includeInActiveCstSupport;
            OptionalMsObjectId = optionalMsObjectId;
            FilterContext = filterContext;
            AssemblyConnectionContext = assemblyConnectionContext;
        }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public string CultureName { get; set; }

        [DataMember]
        public long WithinNodeId { get; set; }

        [DataMember]
        public List<long> ToolItemIds { get; set; }

        [DataMember]
        public string QueryString { get; set; }

        [DataMember]
        public string AdditionalPropIds { get; set; }

        [DataMember]
        public bool IncludeInActiveCstSupport { get; set; }

        /// <summary>
        /// Null when no object id is given, which is the default.
        /// </summary>
        [DataMember]
        public long? OptionalMsObjectId { get; set; }

        [DataMember]
        public ClientFilterContext FilterContext { get; set; }

        [DataMember]
        public AssemblyConnectionContext AssemblyConnectionContext { get; set; }
    }
}
