/*
 * Request contract for grouped filter information. The constructor takes the query context, node,
 * tool items, assembly connection and reset targets, and puts the cache, group-state and
 * quick-search options into a nested ClientFilterContext. Every property is a DataMember.
 * HidePublisherFilters and SetCustomToolsFilter are not set by the constructor, so they stay false
 * unless assigned afterwards.
 */
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(AssemblyConnectionContext))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class GetGroupedFiltersInformationContext
    {
        /// <summary>
        /// By default the constructor uses the cache, toggles the active state from node properties
        /// and requests all filter values and counts, and sets no quick search, job reset or brand.
        /// </summary>
        public GetGroupedFiltersInformationContext(IQueryContextFields queryContextFields, long? nodeId, IList<long> toolItems, AssemblyConnectionContext assemblyConnectionContext, long? resetFromAssemblyToolItemId, ClientFilterGroupStates groupStates, bool ignoreCache = false, bool toggleActiveBasedOnTheNodeProperties = true, bool requestAllFilterValuesAndCounts = true, string quickSearchString = null, long? resetFromJobId = null, Brand? fromWpmBrandId = null)
        {
            // Builds a new QueryContextFields from the given interface, so the serialized member
            // always has the concrete type.
            QueryContextFields = new QueryContextFields(queryContextFields);
            NodeId = nodeId;
            ToolItems = toolItems;
            AssemblyConnectionContext = assemblyConnectionContext;
            ResetFromAssemblyToolItemId = resetFromAssemblyToolItemId;
            // IgnoreCache, GroupStates and QuickSearchString are not stored on this object
            // directly; they exist only inside FilterContext.
            FilterContext = new ClientFilterContext { IgnoreCache = ignoreCache, GroupStates = groupStates, QuickSearchString = quickSearchString };
            ToggleActiveBasedOnTheNodeProperties = toggleActiveBasedOnTheNodeProperties;
            RequestAllFilterValuesAndCounts = requestAllFilterValuesAndCounts;
            ResetFromJobId = resetFromJobId;
            FromWpmBrandId = fromWpmBrandId;
        }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long? NodeId { get; set; }

        [DataMember]
        public IList<long> ToolItems { get; set; }

        [DataMember]
        public AssemblyConnectionContext AssemblyConnectionContext { get; set; }

        [DataMember]
        public long? ResetFromAssemblyToolItemId { get; set; }

        [DataMember]
        public bool ToggleActiveBasedOnTheNodeProperties { get; set; }

        [DataMember]
        public bool HidePublisherFilters { get; set; }

        // ReSharper disable once InconsistentNaming
        [DataMember]
        public ClientFilterContext FilterContext { get; set; }

        [DataMember]
        public bool RequestAllFilterValuesAndCounts { get; set; }

        [DataMember]
        public bool SetCustomToolsFilter { get; set; }

        [DataMember]
        public long? ResetFromJobId { get; set; }

        [DataMember]
        public Brand? FromWpmBrandId { get; set; }
    }
}
