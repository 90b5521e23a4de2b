/*
 * Adds a nullable assembly id to the grouped-filters request context, plus a constructor that
 * fills the whole context in one call. The constructor wraps the query fields in a new
 * QueryContextFields and stores the node, tool items and reset ids directly. It places the cache
 * flag, group states and quick search text in a fresh ClientFilterContext.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
  public partial class GetGroupedFiltersInformationContext
  {

    [DataMember]
    public long? ResetFromAssemblyId { get; set; }

    #region Constructors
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
      // Builds a new QueryContextFields instance instead of keeping the caller's interface
      // reference.
      QueryContextFields = new QueryContextFields(queryContextFields);
      NodeId = nodeId;
      // The list reference is stored as passed, so the caller and this context share it.
      ToolItems = toolItems;
      ResetFromAssemblyId = resetFromAssemblyId;
      ResetFromAssemblyToolItemId = resetFromAssemblyToolItemId;

      // A new filter context is created on every call, replacing any earlier FilterContext.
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
