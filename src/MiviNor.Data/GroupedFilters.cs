/*
 * Holds a thread-safe list of filter groups. Each group holds filter-information entries, and each
 * entry holds unit-based filters; reads walk that three-level tree. The copy constructor clones
 * the filters of another set, optionally keeping only selected or hidden ones and those compatible
 * with a target unit system. The other constructor builds filters from unit-based definitions
 * through FilterFactory. Reads and changes take a private collection lock.
 * UpdateFilterSelectableValues asks the session's tools-tree data provider for fresh values and
 * pushes them into existing filters, matched by property id.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class GroupedFilters : ListThreadSafe<IFilterGroup<IFilterBase>>, IGroupedFilters
    {
        public Units Unit { get; set; }
        public string QuickSearchString { get; set; }

        /// <summary>
        /// Resolved from the application objects provider on every access, so each update reads
        /// whatever session is registered at that moment.
        /// </summary>
        private static ISession Session =>
            ApplicationObjectsProvider.Instance.Get<ISession>();

        /// <summary>
        /// Rebuilt on every read as a new list of selected filters whose owning filter information
        /// is active or not persisted.
        /// </summary>
        public IList<IFilterBase> SelectedFilters =>
            FlattenFilters(true);

        /// <summary>
        /// Rebuilt on every read as a new list of every unit-based filter, in group order.
        /// </summary>
        public IList<IFilterBase> FlatFilters =>
            FlattenFilters();

        #region Locking
        /// <summary>
        /// Exposed through SyncLock for callers; the members of this class lock _collectionLock
        /// instead.
        /// </summary>
        private volatile object _syncLock = new object();
        public object SyncLock => _syncLock;

        #endregion

        private readonly object _collectionLock = new object();

        public GroupedFilters()
        {
        }

        /// <summary>
        /// A null source leaves an empty list with default Unit and a null QuickSearchString;
        /// otherwise the groups are deep-copied under the rules of CopyFilterGroups.
        /// </summary>
        public GroupedFilters(IGroupedFilters baseFiltersGroup, bool copyOnlyActiveOrPersistentFilters = false, Units compatibleUnit = Units.SiAndInch)
        {
            if (baseFiltersGroup == null)
            {
                return;
            }

            QuickSearchString = baseFiltersGroup.QuickSearchString;
            Unit = baseFiltersGroup.Unit;

            lock (_collectionLock)
            {
                AddRange(CopyFilterGroups(baseFiltersGroup, copyOnlyActiveOrPersistentFilters, compatibleUnit));
            }
        }

        /// <summary>
        /// Unit takes compatibleUnit, and any null result from FilterFactory.CreateFilter is
        /// dropped, so an entry can end up with fewer filters than its definition, or with none.
        /// </summary>
        public GroupedFilters(IEnumerable<IFilterGroup<IUnitsBasedFilter>> unitBaseFiltersGroup, Units compatibleUnit = Units.SiAndInch)
        {
            Unit = compatibleUnit;

            lock (_collectionLock)
            {
                AddRange(unitBaseFiltersGroup.Select(filterGroup => new FilterGroup(
                                        filterGroup.GroupName,
                                        filterGroup.IsExpanded,
                                        filterGroup.Filters.Select(filterInformation => new FilterInformation(
                                            filterInformation.SelectType,
                                            filterInformation.SpecialType,
                                            filterInformation.UnitsBasedFilters.Select(unitBaseFilter =>
                                                    FilterFactory.CreateFilter(unitBaseFilter, filterInformation, compatibleUnit)).
                                                Where(filter => filter != null).ToList(),
                                            filterInformation.IsActive,
                                            filterInformation.Persist,
                                            filterInformation.IsHidden,
                                            filterInformation.SingleValueMatchesAll)).ToList<IFilterInformation<IFilterBase>>())).ToList());
            }
        }

        public void ClearSelectionOnAllFilter()
        {
            lock (_collectionLock)
            {
                // Only the selected filters are collected with ToList and then cleared, so the
                // flags are not changed inside a lazy query over those same filters.
                ForEach(filterGroup => filterGroup.Filters.ToList().ForEach(
                                 filter => filter.UnitsBasedFilters.Where(unitBaseFilter => unitBaseFilter.IsSelected).ToList().ForEach(
                                     unitBaseFilter => unitBaseFilter.IsSelected = false)));
                QuickSearchString = "";
            }

        }

        /// <summary>
        /// With onlySelectedFilters set, a selected filter under an entry with IsActive false and
        /// Persist true is skipped, while one under an entry with IsActive false and Persist false
        /// is kept.
        /// </summary>
        private IList<IFilterBase> FlattenFilters(bool onlySelectedFilters = false)
        {
            lock (_collectionLock)
            {
                return this.SelectMany(filterGroup => filterGroup.Filters.SelectMany(
                    filter => filter.UnitsBasedFilters.Where(unitBaseFilter => !onlySelectedFilters || (unitBaseFilter.IsSelected && (filter.IsActive || !filter.Persist))))).ToList();
            }
        }

        /// <summary>
        /// A filter is copied when it is non-null and compatible with compatibleUnit and, if
        /// copyOnlyActiveFilters is set, also selected or its entry hidden. The copied entry's
        /// IsActive is true when any source filter is selected and the entry is either visible or
        /// already active. Entries are then dropped, if copyOnlyActiveFilters is set, unless
        /// active, persisted or hidden. AsOrdered keeps the source group order despite AsParallel.
        /// </summary>
        private static IEnumerable<FilterGroup> CopyFilterGroups(IEnumerable<IFilterGroup<IFilterBase>> baseFiltersGroup, bool copyOnlyActiveFilters, Units compatibleUnit)
        {
            return baseFiltersGroup.AsParallel().AsOrdered().Select(filterGroup => new FilterGroup(
                filterGroup.GroupName,
                filterGroup.IsExpanded,
                filterGroup.Filters.Select(filterInformation => new FilterInformation(
                    filterInformation.SelectType,
                    filterInformation.SpecialType,
                    filterInformation.UnitsBasedFilters.Where(unitsBasedFilter =>
                                unitsBasedFilter != null && (!copyOnlyActiveFilters ||
                                                             unitsBasedFilter.IsSelected ||
                                                             filterInformation.IsHidden) &&
                                Converters.IsCompatibleUnitsSystem(unitsBasedFilter.Units, compatibleUnit)).
                                Select(unitsBasedFilter => unitsBasedFilter?.Clone() as IFilterBase).ToList(),
                        filterInformation.UnitsBasedFilters.Any(unitsBasedFilter => unitsBasedFilter.IsSelected) &&
                            (!filterInformation.IsHidden || filterInformation.IsActive),
                        filterInformation.Persist,
                        filterInformation.IsHidden,
                        filterInformation.SingleValueMatchesAll)).Where(filter =>
                            filter != null && (!copyOnlyActiveFilters || filter.IsActive || filter.Persist || filter.IsHidden)).
                            ToList<IFilterInformation<IFilterBase>>())).
                            ToList();
        }

        public object Clone()
        {
            // Uses the default SiAndInch compatibility, so the clone keeps only the filters that
            // Converters.IsCompatibleUnitsSystem accepts for that unit system.
            return new GroupedFilters(this);
        }

        public void UpdateFilterSelectableValues(IFilterBase previousFilter, IToolsSourceInfo toolsSourceInfo)
        {
            if (Session == null)
            {
                return;
            }

            // The query uses the current job's tool assembly source info and id.
            var newFilters =
                Session.Info.User.DataProvider.ToolsTreeDataProvider.GetFilterValuesAndCounts(
                    previousFilter, Session.Info.User.CurrentJob.CurrentToolAssembly.CurrentToolsSourceInfo,
                    Session.Info.User.CurrentJob.CurrentToolAssembly.Info.Id);

            // The flattened list holds the same filter objects as the groups, so updates made
            // through it reach the live filters.
            var existingFilters = FlatFilters;
            // A returned filter with no match, or whose match does not implement
            // IUpdatesSelectableValues, is ignored. SingleOrDefault throws if two existing filters
            // share a FilterPropertyId.
            newFilters.ToList().ForEach(unitBasedFilter =>
                                        (existingFilters.SingleOrDefault(existingFilter => existingFilter.FilterPropertyId == unitBasedFilter.FilterPropertyId)
                                            as IUpdatesSelectableValues)?.UpdateSelectableValues(unitBasedFilter));
        }
    }
}
