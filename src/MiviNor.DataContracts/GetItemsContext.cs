/*
 * Request context for listing items. It carries the query fields, a filter context and merge mode,
 * an optional assembly item group and tool item port, and flags for returning filters and all
 * filter values with counts. GetReplacementItemsContext builds on it by passing its arguments
 * through this constructor.
 */
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class GetItemsContext
    {
        /// <summary>
        /// The defaults include filters and request all filter values and counts, with no item
        /// group and no port.
        /// </summary>
        public GetItemsContext(
            IQueryContextFields queryContextFields,
            ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode,
            AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool includeFilters = true,
            bool requestAllFilterValuesAndCounts = true,
            short? assemblyToolItemPort = null)
        {
            // The argument is typed by interface, but the data member is the concrete
            // QueryContextFields, so a new instance is built from the argument.
            QueryContextFields = new QueryContextFields(queryContextFields);

            FilterContext = filterContext;
            FilterMergeMode = filterMergeMode;
            AssemblyItemGroupOpt = assemblyItemGroupOpt;
            IncludeFilters = includeFilters;
            RequestAllFilterValuesAndCounts = requestAllFilterValuesAndCounts;
            AssemblyToolItemPort = assemblyToolItemPort;
        }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public FilterMergeMode FilterMergeMode { get; set; }

        [DataMember]
        public AssemblyItemGroup? AssemblyItemGroupOpt { get; set; }

        [DataMember]
        public ClientFilterContext FilterContext { get; set; }

        [DataMember]
        public bool IncludeFilters { get; set; }

        [DataMember]
        public bool RequestAllFilterValuesAndCounts { get; set; }

        [DataMember]
        public short? AssemblyToolItemPort { get; set; }
    }
}
