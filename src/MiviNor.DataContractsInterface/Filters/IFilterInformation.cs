/*
 * One filter over items of type T: select type, the operations offered and the current operator,
 * state flags and its units based filters. Only Operations can be set.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.Filters
{
    public interface IFilterInformation<T>
    {
        FilterSelectType SelectType { get; }
        IList<string> Operations { get; set; }
        PropertySpecialType SpecialType { get; }
        bool IsActive { get; }
        string CurrentOperator { get; }
        IList<T> UnitsBasedFilters { get; }
        bool Persist { get; }
        bool IsHidden { get; }
        bool SingleValueMatchesAll { get; }
    }
}
