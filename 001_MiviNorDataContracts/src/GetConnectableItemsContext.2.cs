using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts
{
  [DataContract(Namespace = Finals.Namespace)]
  public class GetConnectableItemsContext : GetItemsContext
  {
    #region Properties
    [DataMember]
    public long AssemblyToolItemId { get; set; }

    /// <summary>
    /// Optional item being replaced; null when no item is being replaced.
    /// </summary>
    [DataMember]
    public long? ReplacingAssemblyToolItemIdOpt { get; set; }
   
    #endregion Properties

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
      AssemblyToolItemId = assemblyToolItemId;
      ReplacingAssemblyToolItemIdOpt = replacingAssemblyToolItemIdOpt;
    }
    #endregion Constructors
  }
}
