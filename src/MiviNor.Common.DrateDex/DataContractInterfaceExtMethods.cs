/*
 * Extension methods that search every filter in every group of an IGroupedFiltersInformation for a
 * units-based filter with a given property id.
 */
using System.Linq;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;


namespace MiviNor.Common.DrateDex
{
    public static class DataContractInterfaceExtMethods
    {
        public static IFilterInformation<IUnitsBasedFilter> ExtractFilterInformation(this IGroupedFiltersInformation groupedFilters, 
            PropId propertyId)
        {
           // Returns the enclosing filter, not the units-based filter; null when none matches, and
           // SingleOrDefault throws if two filters hold that property id.
           return groupedFilters.FilterGroups.SelectMany(fg => fg.Filters).SingleOrDefault(f => f.UnitsBasedFilters.Any(ubf => ubf.FilterPropertyId == propertyId));
        }


        public static IUnitsBasedFilter ExtractUnitsBasedFilter(this IGroupedFiltersInformation groupedFilters,
    PropId propertyId)
        {
            // Returns the matching units-based filter itself; two matches anywhere across all
            // groups make SingleOrDefault throw.
            return groupedFilters.FilterGroups.SelectMany(fg => fg.Filters).SelectMany(f => f.UnitsBasedFilters).SingleOrDefault(ubf => ubf.FilterPropertyId == propertyId);
        }
    }
}
