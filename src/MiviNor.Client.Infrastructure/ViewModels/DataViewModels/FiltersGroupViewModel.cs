using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// A named, collapsible group of filters. Each filter exists once per unit system; Items shows
    /// the ones of the current Units.
    /// </summary>
    public class FiltersGroupViewModel : NotifyObject, IFilterGroup<FilterBaseViewModel>
    {
        private readonly IFilterGroup<IFilterBase> _filterGroup;
        private Units _units;

        public FiltersGroupViewModel(IFilterGroup<IFilterBase> filterGroup, IEnumerable<FilterInformationViewModel> filters)
        {
            _filterGroup = filterGroup;
            Filters = filters.Cast<IFilterInformation<FilterBaseViewModel>>().ToList();
        }

        public string GroupName => _filterGroup.GroupName;

        /// <summary>
        /// Kept on the filter group, so the state survives a rebuild of the view models.
        /// </summary>
        public bool IsExpanded
        {
            get { return _filterGroup.IsExpanded; }
            set
            {
                _filterGroup.IsExpanded = value;
                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        public IList<IFilterInformation<FilterBaseViewModel>> Filters { get; }

        public Units Units
        {
            get { return _units; }
            set
            {
                if (SetProperty(ref _units, value))
                    RaisePropertyChanged(nameof(Items));
            }
        }

        public IList<FilterBaseViewModel> Items =>
            Filters.Select(filter => GetUnitsFilter(filter, Units)).Where(filter => filter != null).ToList();

        /// <summary>
        /// Copies every filter's state from its fromUnits version to its toUnits version, then shows
        /// the toUnits filters. With onlyModified, unchanged filters are not copied.
        /// </summary>
        public void SyncFiltersBetweenUnits(Units fromUnits, Units toUnits, bool onlyModified)
        {
            foreach (var filter in Filters)
            {
                var fromFilter = GetUnitsFilter(filter, fromUnits);
                var toFilter = GetUnitsFilter(filter, toUnits);
                if (fromFilter == null || toFilter == null || fromFilter == toFilter || (onlyModified && !fromFilter.IsModified))
                    continue;
                (toFilter as IFilterDecimalViewModel)?.UpdateFromOtherFilter(toUnits, fromFilter);
            }
            Units = toUnits;
        }

        /// <summary>
        /// A filter without a version for the units (for example a text filter) is the same in
        /// every unit system, so its only version is used.
        /// </summary>
        private static FilterBaseViewModel GetUnitsFilter(IFilterInformation<FilterBaseViewModel> filter, Units units)
        {
            return filter.UnitsBasedFilters.FirstOrDefault(unitsFilter => unitsFilter.Units == units)
                   ?? filter.UnitsBasedFilters.FirstOrDefault();
        }
    }
}
