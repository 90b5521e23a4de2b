using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  /// <summary>
  /// Request context for grouped filter information on a node or a set of tool items.
  /// </summary>
  [DataContract(Namespace = Finals.Namespace)]
  public class GetGroupedFiltersInformationContext
  {
    #region Properties
    [DataMember]
    public QueryContextFields QueryContextFields { get; set; }

    [DataMember]
    public long? NodeId { get; set; }

    [DataMember]
    public IList<long> ToolItems { get; set; }

    [DataMember]
    public long? ResetFromAssemblyId { get; set; }

    [DataMember]
    public long? ResetFromAssemblyToolItemId { get; set; }

    [DataMember]
    public bool ToggleActiveBasedOnTheNodeProperties { get; set; }
    /// <summary>
    /// Built by the constructor from the ignore-cache flag, group states and quick search text.
    /// </summary>
    [DataMember]
    public Filters.ClientFilterContext FilterContext { get; set; }
    #endregion Properties

    [DataMember]
    public bool RequestAllFilterValuesAndCounts { get; set; }

    [DataMember]
    public bool SetCustomToolsFilter { get; set; }

    #region Constructors
    /// <summary>
    /// Defaults: cache used, toggling by node properties on, and all filter values and counts
    /// requested.
    /// </summary>
    public GetGroupedFiltersInformationContext(IQueryContextFields queryContextFields
      , long? nodeId
      , IList<long> toolItems
      , long? resetFromAssemblyId
      , long? resetFromAssemblyToolItemId
      , Filters.ClientFilterGroupStates groupStates
      , bool ignoreCache = false
      , bool toggleActiveBasedOnTheNodeProperties = true
      , bool requestAllFilterValuesAndCounts = true
      , string quickSearchString = null
      )
    {
      // Copies the fields into a concrete instance, since the member is a class rather than an
      // interface; throws if the argument is null.
      QueryContextFields = new QueryContextFields(queryContextFields);
      NodeId = nodeId;
      // Stored as given; null is kept as null.
      ToolItems = toolItems;
      ResetFromAssemblyId = resetFromAssemblyId;
      ResetFromAssemblyToolItemId = resetFromAssemblyToolItemId;

      FilterContext = new Filters.ClientFilterContext()
      {
        IgnoreCache = ignoreCache,
        GroupStates = groupStates,
        QuickSearchString = quickSearchString
      };
      ToggleActiveBasedOnTheNodeProperties = toggleActiveBasedOnTheNodeProperties;
      RequestAllFilterValuesAndCounts = requestAllFilterValuesAndCounts;
    }
    #endregion Constructors
  }
}
