/*
 * Builds a replacement-items query. The base GetItemsContext constructor first sets the shared
 * query, filter and assembly options. This body then records the assembly tool item and the item
 * replacing it.
 */
#region

using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

#endregion

namespace MiviNor.DataContracts
{
    public partial class GetReplacementItemsContext
    {
        #region Construction and Destruction

        public GetReplacementItemsContext(IQueryContextFields queryContextFields, IItemInfo assemblyToolItemId, ClientFilterContext filterContext,
            FilterMergeMode filterMergeMode, IItemInfo replacingAssemblyToolItemId, AssemblyItemGroup? assemblyItemGroupOpt = null,
            bool limitQueryStringToSeeThroughs = false, bool requestAllFilterValuesAndCounts = true, int? assemblyToolItemPort = null)
            : base(
                queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, limitQueryStringToSeeThroughs,
                requestAllFilterValuesAndCounts, assemblyToolItemPort)
        {
            // The item is stored as passed unless IsToolItemInfo accepts it, in which case the
            // result of GetToolItemInfo is stored instead; the next line applies the same rule to
            // the replacing item.
            AssemblyItemInfoOpt = !IsToolItemInfo(assemblyToolItemId) ? (assemblyToolItemId) : GetToolItemInfo(assemblyToolItemId);
            ReplacingAssemblyItemInfo = !IsToolItemInfo(replacingAssemblyToolItemId) ? (replacingAssemblyToolItemId) : GetToolItemInfo(replacingAssemblyToolItemId);
        }

        #endregion
    }
}
