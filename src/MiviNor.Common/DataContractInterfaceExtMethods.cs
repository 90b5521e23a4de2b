/*
 * Extension methods that search every filter in every group for units-based filters with a given
 * property id. Both return null when nothing matches and throw when more than one filter or
 * units-based filter matches.
 */
using System.Linq;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common
{
	public static class DataContractInterfaceExtMethods
	{
		public static IFilterInformation<IUnitsBasedFilter> ExtractFilterInformation(this IGroupedFiltersInformation groupedFilters, PropId propertyId)
		{
			// Returns the whole filter that owns the matching units-based filter, not the
			// units-based filter itself.
			return groupedFilters.FilterGroups.SelectMany(fg => fg.Filters).SingleOrDefault(f => f.UnitsBasedFilters.Any(ubf => ubf.FilterPropertyId == propertyId));
		}

		public static IUnitsBasedFilter ExtractUnitsBasedFilter(this IGroupedFiltersInformation groupedFilters, PropId propertyId)
		{
			return groupedFilters.FilterGroups.SelectMany(fg => fg.Filters).SelectMany(f => f.UnitsBasedFilters).SingleOrDefault(ubf => ubf.FilterPropertyId == propertyId);
		}
	}
}
