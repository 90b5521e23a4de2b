/*
 * Request context for fetching the items that can connect to a given assembly tool item. It
 * extends GetItemsContext with the target item id, an optional replacing item id, an optional WPS
 * item id and port, and an optional brand list. The constructor passes the shared query, filter,
 * item-group and port settings to the base constructor and stores only these connection-specific
 * values itself.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContracts.Filters;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Pub;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class GetConnectableItemsContext : GetItemsContext
    {
        [DataMember]
        public List<Brand> SearchBrandsOpt { get; set; }

        [DataMember]
        public long AssemblyToolItemId { get; set; }

        [DataMember]
        public Nullable<long> ReplacingAssemblyToolItemIdOpt { get; set; }

        [DataMember]
        public Nullable<long> WpsAssemblyToolItemIdOpt { get; set; }

        [DataMember]
        public Nullable<short> AssemblyToolItemWpsPortUsedInConnectionOpt { get; set; }

        /// <summary>
        /// Only queryContextFields, assemblyToolItemId, filterContext and filterMergeMode are
        /// required. Every optional argument defaults to null, except includeFilters and
        /// requestAllFilterValuesAndCounts, which default to true. assemblyToolItemPort is handed
        /// to the base class, while the WPS port is kept in this class.
        /// </summary>
        public GetConnectableItemsContext(IQueryContextFields queryContextFields, long assemblyToolItemId, ClientFilterContext filterContext, FilterMergeMode filterMergeMode,
                                          Nullable<long> replacingAssemblyToolItemIdOpt = null, Nullable<AssemblyItemGroup> assemblyItemGroupOpt = null, bool includeFilters = true,
                                          bool requestAllFilterValuesAndCounts = true, Nullable<short> assemblyToolItemPort = null, Nullable<long> wpsAssemblyToolItemIdOpt = null,
                                          Nullable<short> assemblyToolItemWpsPortUsedForConnectionOpt = null, List<Brand> searchBrandsOpt = null) :
            base(queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, includeFilters,
                 requestAllFilterValuesAndCounts, assemblyToolItemPort)
        {
            SearchBrandsOpt = searchBrandsOpt;

            AssemblyToolItemId = assemblyToolItemId;
            ReplacingAssemblyToolItemIdOpt = replacingAssemblyToolItemIdOpt;

            WpsAssemblyToolItemIdOpt = wpsAssemblyToolItemIdOpt;
            // The argument assemblyToolItemWpsPortUsedForConnectionOpt fills the property named
            // AssemblyToolItemWpsPortUsedInConnectionOpt.
            AssemblyToolItemWpsPortUsedInConnectionOpt = assemblyToolItemWpsPortUsedForConnectionOpt;
        }
    }
}
