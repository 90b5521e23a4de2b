/*
 * Builds the filter screen's presentation model from a tool assembly's grouped filters and keeps
 * it in step with selections, units and quick search. The outer presenter creates a Model, either
 * on a background task or through the container followed by Initialize with the assembly, its
 * current filters and the user's unit preference. The Model holds groups of single-filter items
 * and a list of active-filter chips. Single filters and chips route their ApplyFilters events to
 * the Model, which writes the quick-search text into the assembly's current filters, tracks
 * analytics and calls ToolAssembly.ApplyFilters. Unit switching updates user preferences and
 * groups, then rebuilds the chips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Filters.ActiveFilters;
using MiviNor.CommonMobile.Presenters.Filters.SingleFilters;
using MiviNor.CommonMobile.WritableModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using Constants = MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Filters.ActiveFilters;
using TinyIoC;

namespace MiviNor.CommonMobile.Presenters.Filters
{
    public class FiltersPresenter
    {
        private readonly IIocContainer _container;
        private readonly IWorkflowAggregator _workflowAggregator;

        private readonly IUser _user;
        private static Guid _lastFilterRequestId;

        public FiltersPresenter(IIocContainer container, IWorkflowAggregator workflowAggregator, IUser user)
        {
            _container = container;
            _workflowAggregator = workflowAggregator;
            _user = user;
        }

        /// <summary>
        /// Runs CreateModel on a task started by TaskHelper with default start parameters marked
        /// DoNotWaitForTasksInTests; an exception is logged and rethrown, so the returned task
        /// faults rather than yielding null.
        /// </summary>
        public Task<Model> CreateModelAsync(IToolAssembly toolAssembly, CancellationToken filtersLoadingCancellationToken)
        {
            var startParameters = default(TaskHelper.StartTaskParameters);
            return TaskHelper.StartNewFromCreateModel(() =>
            {
                try
                {
                    return CreateModel(toolAssembly, filtersLoadingCancellationToken);
                }
                catch (Exception ex)
                {
                    Logger.Log.Error("Exception parsing filters {0}", ex);
                    throw;
                }
            }, startParameters.DoNotWaitForTasksInTests());
        }

        /// <summary>
        /// Stores a new request id in a static field shared by every presenter instance, then
        /// returns null if cancellation was already requested; otherwise it returns a Model bound
        /// to the aggregator and its session that has not had Initialize called.
        /// </summary>
        public Model CreateModel(IToolAssembly toolAssembly, CancellationToken filtersLoadingCancellationToken)
        {
            Logger.Log.Info("Getting filters");
            _lastFilterRequestId = Guid.NewGuid();

            if (filtersLoadingCancellationToken.IsCancellationRequested)
            {
                Logger.Log.Info("Getting filters cancelled at step 1");
                return null;
            }

            return new Model(_workflowAggregator, _workflowAggregator.Session);
        }

        /// <summary>
        /// Clears IsModifiedPublic on the base filter of each single filter in every group; items
        /// that do not implement ISingleFilterBaseInternal are skipped by OfType.
        /// </summary>
        private void ResetIsModified(Model filters)
        {
            foreach (var f in filters.Groups.SelectMany(x => x.FilterItems).OfType<ISingleFilterBaseInternal>())
            {
                f.BaseFilter.IsModifiedPublic = false;
            }
        }

        /// <summary>
        /// A null model is a no-op; otherwise each single filter refreshes its selected values
        /// before the chips are rebuilt for the user's current unit preference, so the chips
        /// reflect the refreshed selections.
        /// </summary>
        private void UpdateActiveFilters(Model lastFilters)
        {
            if (lastFilters == null)
                return;

            foreach (var f in lastFilters.Groups.SelectMany(x => x.FilterItems).OfType<ISingleFilterBaseInternal>())
            {
                f.UpdateSelectedValues();
            }

            lastFilters.ChangeUnitsForActiveFilters(lastFilters.Units);
        }

        /// <summary>
        /// Returns null when the assembly has no current tools source. Any unit preference other
        /// than US becomes Metric, so the model is initialized with one of exactly two systems.
        /// </summary>
        private Model GenerateFiltersModel(IToolAssembly toolAssembly)
        {
            if (toolAssembly.CurrentToolsSourceInfo == null)
                return null;

            var groupedFilters = toolAssembly.CurrentFilters;
            var model = _container.Resolve<Model>();
            var currentUnitPreferences = _user.Preferences.FilterUnit == Constants.Units.US ? Constants.Units.US : Constants.Units.Metric;
            model.Initialize(toolAssembly, groupedFilters, currentUnitPreferences);
            model.AllowUnitToggle = true;

            return model;
        }

        #region Presenter Model

        /// <summary>
        /// Screen state for the filters view; Initialize must run before members that read
        /// ToolAssembly, since it is null until then.
        /// </summary>
        public class Model : ModelBase
        {
            private readonly IWorkflowAggregator _workflowAggregator;
            private readonly ISession _session;
            /// <summary>
            /// Set only by Initialize; SwitchUnitsWithoutChangingUserPreferences,
            /// ChangeUnitsForActiveFilters and QuickSearchString return early or null while it is
            /// unset.
            /// </summary>
            private IGroupedFilters _currentFilters;

            public IList<FilterItemsGroup> Groups { get; set; }
            /// <summary>
            /// Rebuilt from scratch by ChangeUnitsForActiveFilters; a quick-search chip is added
            /// only when none is present, so the list holds at most one.
            /// </summary>
            public IList<ActiveFilterBase> ActiveFilters { get; private set; }
            public bool ClearAllFiltersVisibile { get; set; }
            public IToolAssembly ToolAssembly { get; private set; }
            private Brand _defaultBrand;

            /// <summary>
            /// Read through the session on every access, so Units always reports the preference
            /// currently stored on the session's user.
            /// </summary>
            private IUser User
            { get { return _session.Info.User; } }

            public Constants.Units Units
            {
                get
                {
                    return User.Preferences.FilterUnit;
                }
            }

            /// <summary>
            /// Returns the asterisk remark only for the Eldatix brand and null otherwise, the same
            /// condition ShowEldatixAsteriskRemark reports.
            /// </summary>
            public string BottomNotice
            {
                get
                {
                    if (ClientBranding.Instance.SelectedBrand.Brand == Brand.Eldatix)
                        return Resource.AsteriskRemark;
                    return null;
                }
            }

            public bool ShowEldatixAsteriskRemark
            {
                get
                {
                    return ClientBranding.Instance.SelectedBrand.Brand == Brand.Eldatix;
                }
            }

            public Model(IWorkflowAggregator workflowAggregator, ISession session)
            {
                ActiveFilters = new List<ActiveFilterBase>();
                _workflowAggregator = workflowAggregator;
                _session = session;
                Groups = new List<FilterItemsGroup>();
            }

            private ActiveFilterQuickSearch GetQuickSearchActiveFilter()
            {
                return ActiveFilters.FirstOrDefault(af => af is ActiveFilterQuickSearch) as ActiveFilterQuickSearch;
            }

            /// <summary>
            /// A null return means nothing changed. With no chip and blank text, nothing is added;
            /// with no chip and "drill", a chip is created and returned. With chip "Drill " and
            /// input " drill", the trimmed case-insensitive comparison matches and null is
            /// returned. Any other input, including blank text, replaces the chip's text.
            /// </summary>
            private ActiveFilterQuickSearch UpdateOrCreateQuickSearchActiveFilter(string quickSearchString)
            {
                var quickSearchActiveFilter = GetQuickSearchActiveFilter();

                if (quickSearchActiveFilter == null)
                {
                    if (string.IsNullOrWhiteSpace(quickSearchString))
                        return null;

                    quickSearchActiveFilter = new ActiveFilterQuickSearch(quickSearchString);
                    ActiveFilters.Add(quickSearchActiveFilter);
                }
                else
                {
                    if (string.Compare(quickSearchString.Trim(), quickSearchActiveFilter.Text.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                        return null;

                    quickSearchActiveFilter.Text = quickSearchString;
                }
                return quickSearchActiveFilter;
            }

            /// <summary>
            /// Writes the chip's text, or null when there is no chip or its text is blank, into the
            /// assembly's current filters before applying them, so the applied set includes the
            /// latest search; blank chip text therefore clears the search.
            /// </summary>
            private void RefreshCurrentPage()
            {
                var quickSearchActiveFilter = GetQuickSearchActiveFilter();

                if ((quickSearchActiveFilter != null) && (!string.IsNullOrWhiteSpace(quickSearchActiveFilter.Text)))
                {
                    ToolAssembly.CurrentFilters.QuickSearchString = quickSearchActiveFilter.Text;
                }
                else
                {
                    ToolAssembly.CurrentFilters.QuickSearchString = null;
                }
                AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ToolFiltersApplied, AnalyticsActivityName.FiltersScreen,
                                   ToolAssembly.CurrentToolsSourceInfo.NameEnglish);

                ToolAssembly.ApplyFilters();
            }

            /// <summary>
            /// Clears selections on the underlying filters first, then removes every chip, and
            /// applies once at the end so the page refreshes a single time.
            /// </summary>
            public void ClearAllFilters()
            {
                _currentFilters.ClearSelectionOnAllFilter();

                foreach (var af in ActiveFilters)
                {
                    af.RaiseEvents = false; // hack, otherwise to many events are generated back and forth
                    af.RemoveFilter();
                }

                ApplyFilters();
            }

            /// <summary>
            /// Adding or updating any filter refreshes the whole page the same way ApplyFilters
            /// does.
            /// </summary>
            internal void AddOrUpdateFilter(FilterBaseViewModel filter)
            {
                RefreshCurrentPage();
            }

            /// <summary>
            /// Handler attached to every single filter's and chip's ApplyFilters event, so each
            /// change from the UI reapplies the complete filter set.
            /// </summary>
            internal void ApplyFilters()
            {
                RefreshCurrentPage();
            }

            /// <summary>
            /// Holds the background save of preferences that SwitchUnits most recently started; it
            /// is replaced on each actual unit change.
            /// </summary>
            public Task SwitchUnitTask { get; set; }

            public bool AllowUnitToggle { get; internal set; }

            /// <summary>
            /// Only when the unit differs does this install a writable copy of the owner's
            /// preferences with the new unit, start a background save and track an SI or US
            /// analytics event. The model's groups and chips are switched in every case, so passing
            /// the current unit still refreshes them.
            /// </summary>
            public void SwitchUnits(Constants.Units units)
            {
                var user = ToolAssembly.Info.JobOwner.Info.Owner;
                var hasChangedUnits = user.Preferences.FilterUnit != units;

                if (hasChangedUnits)
                {
                    var writablePreferences = new UserPreferencesWritable(user.Preferences)
                    {
                        FilterUnit = units
                    };

                    ((Data.User)user).Preferences = writablePreferences;
                    // The save is not awaited here; its outcome, including any exception, is
                    // visible only through SwitchUnitTask.
                    SwitchUnitTask = Task.Factory.StartNew(() => _session.UpdateUserPreferences(user, writablePreferences));

                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent
                        (units == Constants.Units.Metric
                        ? AnalyticsActivityName.FilterSwitchingUnitsSI
                        : AnalyticsActivityName.FilterSwitchingUnitsUS
                          , AnalyticsActivityName.FiltersScreen, FilterSelectionViewModel.CurrentToolsSourceInfo.NameEnglish);
                }

                SwitchUnitsWithoutChangingUserPreferences(units);
            }

            /// <summary>
            /// Does nothing before Initialize. The unit is set on the underlying filters first, so
            /// the groups and the chip rebuild that follow read the new system.
            /// </summary>
            private void SwitchUnitsWithoutChangingUserPreferences(Constants.Units units)
            {
                if (_currentFilters == null)
                    return;

                _currentFilters.Unit = units;
                foreach (var group in Groups)
                {
                    group.SwitchUnits(units);
                }
                ChangeUnitsForActiveFilters(units);
            }

            /// <summary>
            /// The list is cleared and Clear All is hidden before the null check, so before
            /// Initialize the result is an empty, hidden list. Selected filters whose units are not
            /// compatible with the target system are left out; for example, switching to US omits a
            /// selection that only has metric units.
            /// </summary>
            internal void ChangeUnitsForActiveFilters(Constants.Units units)
            {
                //update active filters
                ActiveFilters.Clear();
                ClearAllFiltersVisibile = false;

                if (_currentFilters == null)
                    return;

                foreach (var activeFilter in _currentFilters.SelectedFilters.Where(x => Converters.IsCompatibleUnitsSystem(x.Units, units)).ToList())
                {
                    ActiveFilterBase af = null;

                    // Workpiece-material filters become material chips wrapping a view model,
                    // FilterDecimal and FilterDecimalSelectable both become numeric chips, and
                    // every other selected filter becomes a combo-box chip.
                    if (activeFilter is FilterStringValueDescriptionPairsWorkpieceMaterial)
                    {
                        af = new ActiveFilterMaterial(new FilterWorkpieceMaterialViewModel((FilterStringValueDescriptionPairsWorkpieceMaterial)activeFilter));
                    }
                    else if (activeFilter is FilterDecimal)
                    {
                        af = new ActiveFilterNumeric(activeFilter);
                    }
                    else if (activeFilter is FilterDecimalSelectable)
                    {
                        af = new ActiveFilterNumeric(activeFilter);
                    }
                    else
                    {
                        af = new ActiveFilterComboBox(activeFilter);
                    }

                    if (af != null)
                    {
                        // Each chip's ApplyFilters routes to this model, so removing a chip
                        // reapplies the filters.
                        af.ApplyFilters += ApplyFilters;
                        ActiveFilters.Add(af);
                    }
                }

                if (!string.IsNullOrWhiteSpace(_currentFilters.QuickSearchString))
                {
                    // The list was cleared above and the text is not blank, so this call always
                    // creates a fresh chip and never returns null; the quick-search chip is
                    // appended after the other chips.
                    UpdateOrCreateQuickSearchActiveFilter(_currentFilters.QuickSearchString).ApplyFilters += ApplyFilters;
                }

                // Clear All becomes visible only when at least one chip, including the
                // quick-search chip, is present.
                if (ActiveFilters.Any())
                {
                    ClearAllFiltersVisibile = true;
                }
            }

            internal void Initialize(IToolAssembly toolAssembly, IGroupedFilters currentFilters, Constants.Units currentUnits)
            {
                ToolAssembly = toolAssembly;
                _currentFilters = currentFilters;
                // Captured once here and passed to every single filter that CreateGroups builds.
                _defaultBrand = ClientBranding.Instance.DefaultBrand;
            }

            /// <summary>
            /// A null list is treated as empty. Each group keeps its name and expanded state. Null
            /// or invisible items are skipped, as are items hidden for particular navigation nodes
            /// or node and brand pairs. Every remaining item is mapped to a single-filter type, and
            /// an unrecognised view-model type throws ArgumentOutOfRangeException.
            /// </summary>
            private List<FilterItemsGroup> CreateGroups(IList<FiltersGroupViewModel> currentFiltersViewModel, Constants.Units units)
            {
                var result = new List<FilterItemsGroup>();
                currentFiltersViewModel = currentFiltersViewModel ?? new List<FiltersGroupViewModel>();

                foreach (var singleGroup in currentFiltersViewModel)
                {
                    var groupM = new FilterItemsGroup(singleGroup, units)
                    {
                        Name = singleGroup.GroupName,
                        IsExpanded = singleGroup.IsExpanded
                    };

                    foreach (var singleFilter in singleGroup.Items)
                    {
                        if (singleFilter != null && singleFilter.IsVisible)
                        {
                            // This check looks only at the last visible page, whereas the
                            // inventory check below scans every node in the navigation book.
                            if (singleFilter.FilterPropertyId == PropId.INVENTORY_WHERE_IS_FILTER)
                            {
                                var ntsi = ToolAssembly.CurrentNavigationHistory.VisiblePages.Last() as TreeItemsNodeSourceInfo;
                                if (ntsi != null && ntsi.NodeId == 3582584L) //sidemill modular
                                {
                                    continue; // do not show inventory filter
                                }
                            }

                            if (singleFilter.FilterPropertyId == PropId.TOOLID)
                            {
                                var ntsi = ToolAssembly.CurrentNavigationHistory.VisiblePages.Last() as TreeItemsNodeSourceInfo;
                                if (ntsi != null && (ntsi.NodeId == 3544336L || ntsi.NodeId == 3544272L || ntsi.NodeId == 3544273L)) //tap inserts
                                {
                                    continue; // do not show tool id filter
                                }
                            }

                            if (singleFilter.FilterPropertyId == PropId.INVENTORY_WHERE_IS_FILTER)
                            {
                                if (ToolAssembly.CurrentNavigationHistory.Book.OfType<TreeItemsNodeSourceInfo>().Any(x => x.NodeId == 3582485L)) //Side milling cutter body
                                {
                                    continue; // do not show inventory filter
                                }
                            }

                            // Geometry is hidden only when the book contains the node and the
                            // source's brand also matches; the null check keeps Brand from being
                            // read on a missing source.
                            if (singleFilter.FilterPropertyId == PropId.INSERT_GEOMETRY && ToolAssembly.CurrentToolsSourceInfo != null)
                            {
                                if (ToolAssembly.CurrentNavigationHistory.Book.OfType<TreeItemsNodeSourceInfo>().Any(x => x.NodeId == 3549607L) && ToolAssembly.CurrentToolsSourceInfo.Brand == Brand.Talrodex)
                                {
                                    continue;
                                }
                                if (ToolAssembly.CurrentNavigationHistory.Book.OfType<TreeItemsNodeSourceInfo>().Any(x => x.NodeId == 3544848L) && ToolAssembly.CurrentToolsSourceInfo.Brand == Brand.Jalrovik)
                                {
                                    continue;
                                }
                            }

                            // All casts are tried up front, and the order of the branches below
                            // sets precedence: decimal multi-select is checked before range, range
                            // before other string values, then single decimal, then decimal
                            // values.
                            var filterSValuesVm = singleFilter as FilterSelectableStringValuesViewModel;
                            var filterDValuesVm = singleFilter as FilterSelectableDecimalValuesViewModel;
                            var filterDMultiSelectVm = singleFilter as FilterDecimalMultiSelectableViewModel;
                            var filterSValuesVm2 = singleFilter.FilterPropertyId == PropId.WorkpieceMaterial ? filterSValuesVm : null;
                            var filterRangeVm = singleFilter as FilterRangeViewModel;
                            var filterDecVm = singleFilter as FilterDecimalViewModel;

                            ISingleFilterBaseInternal singleFilterM;

                            // Only workpiece material filters become SingleFilterMaterials;
                            // other string-values filters reach the combo-box branch below.
                            if (filterSValuesVm2 != null)
                            {
                                singleFilterM = new SingleFilterMaterials(filterSValuesVm2, _defaultBrand)
                                {
                                    UseSubgroups = true
                                };
                            }
                            else if (filterDMultiSelectVm != null)
                            {
                                singleFilterM = new SingleFilterNumericMultiselectable(filterDMultiSelectVm, _defaultBrand);
                            }
                            else if (filterRangeVm != null)
                            {
                                singleFilterM = new SingleFilterNumeric(filterRangeVm, _defaultBrand);
                            }
                            else if (filterSValuesVm != null)
                            {
                                // Radio buttons are used when the select type allows at most one
                                // value (One or NoneOrOne); any other select type passes false.
                                var onlyRadioButtons = filterSValuesVm.SelectType == FilterSelectType.One ||
                                                         filterSValuesVm.SelectType == FilterSelectType.NoneOrOne;
                                singleFilterM = new SingleFilterCombobox(filterSValuesVm, onlyRadioButtons, _defaultBrand);

                                if (singleFilter.FilterPropertyId == PropId.INVENTORY_FILTER)
                                {
                                    // Option values are compared as strings, so inventory ids are
                                    // converted with ToString. The predicate hides every option
                                    // whose value matches a MyInventory or Ldc inventory id, so
                                    // those inventories are not offered.
                                    var inventories = _workflowAggregator.Activity.InventorySystemActions.GetCurrentUserInventories(true);
                                    var toEliminate = inventories.Where(i => i.InventorySystemInfo.Type == InventorySystemType.MyInventory || i.InventorySystemInfo.Type == InventorySystemType.Ldc).Select(i => i.UserInventoryId.ToString()).ToList();
                                    ((SingleFilterCombobox)singleFilterM).FilterPredicate = (so => !toEliminate.Contains(so.ObjectData.Value));
                                }
                            }
                            else if (filterDecVm != null)
                            {
                                singleFilterM = new SingleFilterDecimal(filterDecVm, _defaultBrand);
                            }
                            else if (filterDValuesVm != null)
                            {
                                var onlyRadioButtons = filterDValuesVm.SelectType == FilterSelectType.One ||
                                                       filterDValuesVm.SelectType == FilterSelectType.NoneOrOne;
                                singleFilterM = new SingleFilterDecimalCombobox(filterDValuesVm, onlyRadioButtons, _defaultBrand);
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException(singleFilter.Name + " - " + singleFilter.GetType());
                            }

                            // The handler and mandatory flag are set before FilterActive because
                            // that setter may raise an event that must reach this model.
                            singleFilterM.ApplyFilters += ApplyFilters;
                            singleFilterM.IsMandatory = singleFilter.Filter.IsMandatoryFilter;
                            groupM.AllFilters.Add(singleFilterM);

                            // !!!IMPORTANT: using setter instead of ininitalier's option
                            //               because this call might trigger an event
                            singleFilterM.FilterActive = singleFilter.IsEnabled;
                        }
                    }

                    // A group is added even when every item in it was skipped, so a group can be
                    // empty.
                    result.Add(groupM);
                }

                return result;
            }

            /// <summary>
            /// The page is refreshed only when the chip was created or its text changed; repeating
            /// the same text, ignoring case and surrounding whitespace, does nothing.
            /// </summary>
            public void ApplyQuickSearchFilter(string quickSearchString)
            {
                var activeFilter = UpdateOrCreateQuickSearchActiveFilter(quickSearchString);
                if (activeFilter != null)
                {
                    RefreshCurrentPage();
                }
            }

            public string QuickSearchString
            {
                get { return _currentFilters == null ? null : _currentFilters.QuickSearchString; }
            }

            /// <summary>
            /// Static, so the collapsed state is shared by every Model and carries over to newly
            /// created models.
            /// </summary>
            static bool _isQuickSearchFilterCollapsed;

            public bool IsQuickSearchFilterCollapsed
            {
                get { return _isQuickSearchFilterCollapsed; }
                set { _isQuickSearchFilterCollapsed = value; }
            }
        }
        #endregion
    }
}
