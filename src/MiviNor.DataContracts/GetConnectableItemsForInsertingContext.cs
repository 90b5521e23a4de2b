/*
 * Bundles the two end item ids with optional tool library types and user inventory ids for the
 * connectables, and passes query, filter, group and flag settings on to GetItemsContext with no
 * port.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Request for items that fit between the machine-side and workpiece-side assembly tool items.
    /// Shared query, filter and item group settings live in GetItemsContext.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GetConnectableItemsForInsertingContext : GetItemsContext
    {
        [DataMember]
        public long MsAssemblyToolItemId { get; set; }

        [DataMember]
        public long WpsAssemblyToolItemId { get; set; }

        /// <summary>
        /// Null when the caller gives none, because no empty list is put in its place.
        /// </summary>
        [DataMember]
        public List<ToolLibraryType> ToolLibraryTypesForConnectables { get; set; }

        /// <summary>
        /// Like ToolLibraryTypesForConnectables, this is stored as given, null included.
        /// </summary>
        [DataMember]
        public List<int> UserInventoryIdsForConnectables { get; set; }

        /// <summary>
        /// The (short?)null cast selects the GetItemsContext constructor whose port is short?, so
        /// includeFilters is read as the filter flag and not as LimitQueryStringToSeeThroughs, and
        /// AssemblyToolItemPort stays null.
        /// </summary>
        public GetConnectableItemsForInsertingContext(IQueryContextFields queryContextFields, long msAssemblyToolItemId, long wpsAssemblyToolItemId,
            ClientFilterContext filterContext, FilterMergeMode filterMergeMode, AssemblyItemGroup? assemblyItemGroupOpt = null, bool includeFilters = true,
            bool requestAllFilterValuesAndCounts = true, List<ToolLibraryType> toolLibraryTypesForConnectables = null, List<int> userInventoryIdsForConnectables = null) :
            base(queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, includeFilters, requestAllFilterValuesAndCounts, (short?)null)
        {
            MsAssemblyToolItemId = msAssemblyToolItemId;
            WpsAssemblyToolItemId = wpsAssemblyToolItemId;
            ToolLibraryTypesForConnectables = toolLibraryTypesForConnectables;
            UserInventoryIdsForConnectables = userInventoryIdsForConnectables;
        }
    }
}
