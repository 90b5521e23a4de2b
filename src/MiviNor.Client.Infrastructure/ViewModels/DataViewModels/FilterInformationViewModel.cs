/*
 * Holds a filter's settings behind IFilterInformation, typed over FilterBaseViewModel: the select
 * type, special type, operator in use, unit-based filters and several flags. The constructor sets
 * every property except Operations. After construction only Operations and IsHidden can be
 * changed.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
  public class FilterInformationViewModel : IFilterInformation<FilterBaseViewModel>
  {
    public FilterInformationViewModel(FilterSelectType selectType, PropertySpecialType specialType, IList<FilterBaseViewModel> unitsBasedFilters,
      bool isActive, string currentOperator, bool persist, bool isHidden, bool singleValueMatchesAll)
    {
      SingleValueMatchesAll = singleValueMatchesAll;
      Persist = persist;
      UnitsBasedFilters = unitsBasedFilters;
      SpecialType = specialType;
      SelectType = selectType;
      IsActive = isActive;
      IsHidden = isHidden;
      CurrentOperator = currentOperator;
    }

    public FilterSelectType SelectType { get; private set; }
    /// <summary>
    /// The constructor never sets this, so it stays null until a caller assigns it.
    /// </summary>
    public IList<string> Operations { get; set; }
    public PropertySpecialType SpecialType { get; private set; }
    public bool IsActive { get; private set; }

    public string CurrentOperator { get; private set; }

    /// <summary>
    /// Stores the caller's list itself rather than a copy, so later changes to that list show up
    /// here.
    /// </summary>
    public IList<FilterBaseViewModel> UnitsBasedFilters { get; private set; }
    public bool Persist { get; private set; }
    public bool IsHidden { get; set; }
    public bool SingleValueMatchesAll { get; private set; }
  }
}
