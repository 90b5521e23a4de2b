/*
 * Gives GetConnectableItemsContext a constructor taking query fields, the target assembly tool
 * item id, a filter context and a merge mode; the replacing id, group, see-through limit, count
 * request and port are optional with defaults.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
  public partial class GetConnectableItemsContext
  {
   

    #region Constructors
    /// <summary>
    /// Filter, merge mode, group, query-string limit, counts and port are passed to
    /// GetItemsContext; only the assembly ids are kept here.
    /// </summary>
    public GetConnectableItemsContext(IQueryContextFields queryContextFields
      , long assemblyToolItemId
      , Filters.ClientFilterContext filterContext
      , FilterMergeMode filterMergeMode
      , long? replacingAssemblyToolItemIdOpt = null
      , AssemblyItemGroup? assemblyItemGroupOpt = null
      , bool limitQueryStringToSeeThroughs = false
      , bool requestAllFilterValuesAndCounts = true
      , int? assemblyToolItemPort = null
      )
    : base(queryContextFields, filterContext, filterMergeMode, assemblyItemGroupOpt, limitQueryStringToSeeThroughs, requestAllFilterValuesAndCounts, assemblyToolItemPort)
    {
      // The base constructor runs before this body, so nothing it does can see these ids yet.
      AssemblyToolItemId = assemblyToolItemId;
      // Stays null unless a replacing item id is passed, and is stored without any checks.
      ReplacingAssemblyToolItemIdOpt = replacingAssemblyToolItemIdOpt;
    }
    #endregion Constructors
  }
}
