/*
 * Filters arranged into groups, where each group holds IUnitsBasedFilter entries.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.Filters
{
    public interface IGroupedFiltersInformation
    {
        IList<IFilterGroup<IUnitsBasedFilter>> FilterGroups { get; }
    }
}
