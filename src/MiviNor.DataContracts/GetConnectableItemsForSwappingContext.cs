using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Request for items that can take the place of the given assembly tool item.
    /// Shared query, filter and item group settings live in GetItemsContext.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class GetConnectableItemsForSwappingContext : GetItemsContext
    {
        [DataMember]
        public long SwappingAssemblyToolItemId { get; set; }

        public GetConnectableItemsForSwappingContext(IQueryContextFields queryContextFields, long swappingAssemblyToolItemId,
            ClientFilterContext filterContext, FilterMergeMode filterMergeMode, AssemblyItemGroup? assemblyItemGroupOpt = null, bool includeFilters = true) :
            base(queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, includeFilters, true, (short?)null)
        {
            SwappingAssemblyToolItemId = swappingAssemblyToolItemId;
        }
    }
}
