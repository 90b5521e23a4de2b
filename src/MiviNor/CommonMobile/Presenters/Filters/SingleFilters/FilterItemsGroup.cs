/*
 * Groups single filters under a name and exposes only those whose units are compatible with the
 * current units system. Expansion state lives in the wrapped FiltersGroupViewModel, and switching
 * units asks that view model to sync its filters from the old units to the new ones.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class FilterItemsGroup
    {
        private Units _units;
        private readonly FiltersGroupViewModel _groupedFilter;

        public string Name { get; internal set; }
        public bool IsExpanded {
            get { return _groupedFilter.IsExpanded; }
            set { _groupedFilter.IsExpanded = value; }
        }

        /// <summary>
        /// Recomputed on every read, so a list taken earlier does not follow later SwitchUnits
        /// calls.
        /// </summary>
        public IList<ISingleFilterBase> FilterItems { get { return AllFilters.Where(x => Converters.IsCompatibleUnitsSystem(_units, x.Units)).ToList(); } }

        internal IList<ISingleFilterBase> AllFilters { get; set; }

        public FilterItemsGroup(FiltersGroupViewModel groupedFilter, Units units) {
            _groupedFilter = groupedFilter;
            _units = units;
            AllFilters = new List<ISingleFilterBase>();
        }

        internal void SwitchUnits(Units units) {
            // The sync must run before _units is overwritten, because the old units are its
            // source.
            _groupedFilter.SyncFiltersBetweenUnits(_units, units, false);
            _units = units;
        }
    }
}
