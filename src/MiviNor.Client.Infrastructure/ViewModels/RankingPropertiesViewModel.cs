/*
 * Collects the smart-search ranking parameters for a tree node and its inserts, plus a machine
 * choice, and hands them on to rank the node's tool items. Initialize stores the assembly and the
 * shared source info, and UpdateData then builds the machine selector and calls
 * FetchRankingPropertyGroups. That method reads the ranking data from the features tree provider
 * in the current unit, writes the raw groups and mandatory filters back into the shared source
 * info, and passes view models to SetRankingPropertyGroups. Each group is watched through
 * PropertyChanged, so IsValid, and with it ContinueCommand, follow the user's edits. OnContinue
 * extracts the entered values, keys them by PropId name and calls RankToolItems on the assembly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Data.NcMachine;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// The input page of a smart search ranking: the ranking parameter groups of the node's cutter
    /// and inserts, and the machine. Continue ranks the node's tool items with the entered values.
    /// Initialize must run before UpdateData.
    /// </summary>
    public class RankingPropertiesViewModel : ActivityViewModel, ISupportsDataUpdate
    {
        /// <summary>
        /// Set by Initialize and used for navigation, the add-machine page and the final ranking
        /// call.
        /// </summary>
        private IToolAssembly _assembly;
        private IRankingPropertiesSourceInfo _rankingPropertiesSourceInfo;
        private Units _unit;
        /// <summary>
        /// Initialize resets this field without the setter, so a reused page starts on the ranking
        /// view without navigating.
        /// </summary>
        private FindView _viewType = FindView.RankView;
        /// <summary>
        /// Starts empty, so IsValid is false until data has loaded; SetRankingPropertyGroups
        /// replaces the whole list rather than editing it.
        /// </summary>
        private IList<MachiningFeatureGroupOfPropertiesViewModel> _rankingPropertyGroups = new List<MachiningFeatureGroupOfPropertiesViewModel>();
        private IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroup> _selectedGroup;
        private NotificationMessageViewModel _notification;
        /// <summary>
        /// True at first, so no error notice shows before the first load.
        /// </summary>
        private bool _isRankingInputParametersAvailable = true;
        private ObservableCollection<SidePanelTabViewModel> _tabsCollection;
        private ICommand _continueCommand;

        public RankingPropertiesViewModel(IContext context)
            : base(context)
        {
            // Without a session there is no user to read preferences from, so the page falls back
            // to metric.
            _unit = GetSession() == null ? Units.Metric : GetUser().Preferences.BaseUnit;
        }

        public IToolAssembly Assembly => _assembly;

        public IRankingPropertiesSourceInfo RankingPropertiesSourceInfo => _rankingPropertiesSourceInfo;

        public MachineOptionsSelectionViewModel MachineOptionViewModel { get; private set; }

        public IList<MachiningFeatureGroupOfPropertiesViewModel> RankingPropertyGroups => _rankingPropertyGroups;

        /// <summary>
        /// The filter panel shown next to the ranking parameters, created on first read.
        /// </summary>
        public ObservableCollection<SidePanelTabViewModel> TabsCollection
        {
            get
            {
                // Built once and then kept; the filter tab is marked selected so it opens shown.
                if (_tabsCollection == null)
                {
                    var filterTab = Get<IActivity>().SearchActions.GetFilterSelectionViewModel();
                    filterTab.IsSelected = true;
                    _tabsCollection = new ObservableCollection<SidePanelTabViewModel> { filterTab };
                }
                return _tabsCollection;
            }
        }

        /// <summary>
        /// Any view other than the ranking one leaves this page for the node it was started from.
        /// </summary>
        public FindView ViewType
        {
            get { return _viewType; }
            set
            {
                // SetProperty returns true only for a real change, so navigation happens only when
                // the value moves away from RankView; setting RankView, or the same value again,
                // does nothing more.
                if (SetProperty(ref _viewType, value, nameof(ViewType)) && value != FindView.RankView)
                {
                    // Moves the assembly's navigation history back to the page of the node the
                    // ranking was started from.
                    _assembly.CurrentNavigationHistory.SeekToPage(_rankingPropertiesSourceInfo.SourceInfo);
                }
            }
        }

        /// <summary>
        /// Changing the units loads the ranking parameters again in the new units.
        /// </summary>
        public Units Unit
        {
            get { return _unit; }
            set
            {
                // Guards against a needless reload when the same unit is set again.
                if (_unit != value)
                {
                    // Must be set before the fetch, because FetchRankingPropertyGroups passes
                    // _unit to the provider and to the view model conversion.
                    _unit = value;
                    DataHelpers.SaveUnit(_unit);
                    FetchRankingPropertyGroups();
                    RaisePropertyChanged(nameof(Unit));
                }
            }
        }

        public IMachiningFeaturePropertyGroupViewModel<IMachiningFeaturePropertyGroup> SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                // Null is ignored, so a group stays selected once one has been.
                if (!ReferenceEquals(_selectedGroup, value) && value != null)
                {
                    // The old group is deselected first, so through this setter only one group
                    // carries IsSelected at a time.
                    if (_selectedGroup != null)
                    {
                        _selectedGroup.IsSelected = false;
                    }
                    _selectedGroup = value;
                    _selectedGroup.IsSelected = true;
                    RaisePropertyChanged(nameof(SelectedGroup));
                    // ActiveProperty is derived from the selected group, so it must be announced
                    // together with it.
                    RaisePropertyChanged(nameof(ActiveProperty));
                }
            }
        }

        /// <summary>
        /// Null while no group is selected.
        /// </summary>
        public IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> ActiveProperty => _selectedGroup?.SelectedProperty;

        public bool IsRankingInputParametersAvailable
        {
            get { return _isRankingInputParametersAvailable; }
            private set
            {
                // Missing parameters are told to the user; having them again removes the notice.
                Notification = value
                    ? null
                    : new NotificationMessageViewModel(Resource.UnableToRetrieveRankingInputParameters, MessageBoxImage.Error, NotificationMessageViewModel.SupportTypeToShow.None);
                // The notification is set first, so its own change events come before this flag's.
                SetProperty(ref _isRankingInputParametersAvailable, value, nameof(IsRankingInputParametersAvailable));
            }
        }

        /// <summary>
        /// Kept current by the Notification setter, which raises this name whenever the notice
        /// changes.
        /// </summary>
        public bool IsValidToShowNotificationMessages => _notification != null;

        public NotificationMessageViewModel Notification
        {
            get { return _notification; }
            private set
            {
                if (SetProperty(ref _notification, value, nameof(Notification)))
                {
                    RaisePropertyChanged(nameof(IsValidToShowNotificationMessages));
                }
            }
        }

        /// <summary>
        /// False when there are no groups; otherwise only properties that are both used and
        /// mandatory are checked. For example, a used mandatory property that is invalid makes this
        /// false, but the same property unused does not count. With no used mandatory properties at
        /// all, All over an empty set gives true.
        /// </summary>
        public bool IsValid => _rankingPropertyGroups.Any()
                               && MachiningFeaturesHelper.GetFlattenedPropertiesList(_rankingPropertyGroups).Where(p => p.IsUsed && p.IsMandatory).All(p => p.IsValid);

        public bool SupportsOwnBusyIndicator => false;

        /// <summary>
        /// Created on first read; its CanExecute is IsValid, which OnGroupPropertyChanged
        /// re-announces on every group change.
        /// </summary>
        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new SimpleCommand(OnContinue, p => IsValid));

        /// <summary>
        /// Only stores the inputs; nothing is loaded until UpdateData runs.
        /// </summary>
        public void Initialize(IToolAssembly assembly, IRankingPropertiesSourceInfo rankingPropertiesSourceInfo)
        {
            _assembly = assembly;
            _rankingPropertiesSourceInfo = rankingPropertiesSourceInfo;
            _viewType = FindView.RankView;
        }

        public override void Enter(object obj)
        {
            // Only sets the wait text; the loading itself is done by UpdateData.
            WaitMessage = Resource.LoadingRankingProperties;
        }

        public override void Leave()
        {
        }

        /// <summary>
        /// Loads the machines and the ranking parameters. It always reports success and returns no
        /// message; missing parameters show as a notification.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;
            // The provider may be absent, in which case a null machine list is passed to the
            // selector.
            var machinesDataProvider = GetProvider<IMachinesDataProvider>();
            // The callback opens a new-machine page in the navigation history; the source info's
            // machine and component are preselected.
            MachineOptionViewModel = new MachineOptionsSelectionViewModel(machinesDataProvider?.GetMachinesForCurrentUser(), Get<IImageCacheService>(),
                () => _assembly.CurrentNavigationHistory.AddHistoryPage(new NcMachineExt()),
                _rankingPropertiesSourceInfo.MachineId, _rankingPropertiesSourceInfo.MachineComponentId);
            RaisePropertyChanged(nameof(MachineOptionViewModel));
            // The machine selector is built before the ranking groups are fetched.
            FetchRankingPropertyGroups();
            return true;
        }

        /// <summary>
        /// Replaces the ranking parameter groups, selecting the first one.
        /// </summary>
        public void SetRankingPropertyGroups(IList<MachiningFeatureGroupOfPropertiesViewModel> groups)
        {
            // Old groups are unhooked before the list is replaced, so discarded groups no longer
            // raise IsValid or ActiveProperty changes here.
            foreach (var group in _rankingPropertyGroups)
            {
                group.PropertyChanged -= OnGroupPropertyChanged;
            }
            // A null list becomes an empty one, so later code can enumerate without a null check.
            _rankingPropertyGroups = groups ?? new List<MachiningFeatureGroupOfPropertiesViewModel>();
            foreach (var group in _rankingPropertyGroups)
            {
                group.PropertyChanged += OnGroupPropertyChanged;
            }
            // An empty list turns the error notice on; a non-empty one clears it.
            IsRankingInputParametersAvailable = _rankingPropertyGroups.Any();
            // With an empty list FirstOrDefault gives null, which the SelectedGroup setter
            // ignores, so the earlier selection is kept.
            SelectedGroup = _rankingPropertyGroups.FirstOrDefault();
            RaisePropertyChanged(nameof(RankingPropertyGroups));
            RaisePropertyChanged(nameof(IsValid));
        }

        /// <summary>
        /// Coming back from adding a machine, the machines are read again and the new machine is
        /// selected.
        /// </summary>
        public void BeforeReturnFromAddNewMachine(object currentCursor, object newWouldBeCursor, CancelEventArgs args)
        {
            // The handler removes itself first, so each subscription runs it at most once.
            _assembly.CurrentNavigationHistory.BreadCrumbGoingBackwardEvent -= BeforeReturnFromAddNewMachine;
            // Only a cursor that is an INcMachineExt with a machine leads to a refresh; anything
            // else returns without change.
            var newMachine = (currentCursor as INcMachineExt)?.Machine;
            if (newMachine == null || MachineOptionViewModel == null)
            {
                return;
            }
            // Reloads the user's machines and selects the new machine, with component id 0.
            MachineOptionViewModel.UpdateMachines(GetProvider<IMachinesDataProvider>()?.GetMachinesForCurrentUser(), newMachine.Id, 0L);
        }

        private void FetchRankingPropertyGroups()
        {
            // Stays null when the provider call throws or returns no ranking groups.
            IList<IMachiningFeaturePropertyGroupOfProperties> groups = null;
            try
            {
                var sourceInfo = _rankingPropertiesSourceInfo.SourceInfo;
                var rankingData = GetProvider<IFeaturesTreeDataProvider>().GetSmartSearchRankingData(sourceInfo.NodeId, sourceInfo.InsertObjectIds, _unit);
                groups = rankingData?.RankingPropertyGroups?.Cast<IMachiningFeaturePropertyGroupOfProperties>().Where(p => p.FeatureProperties.AnyOpt()).ToList();
                // The mandatory filters are cast to PropId and stored in the shared source info;
                // they become null when no data came back.
                _rankingPropertiesSourceInfo.MandatoryFilters = rankingData?.MandatoryFilters?.Select(p => (PropId)p).ToList();
            }
            catch (Exception ex)
            {
                // The exception is recorded and not rethrown, so the page goes on with the groups
                // left null.
                ExceptionsCollector.Add(ex);
            }
            // The shared source info keeps the raw groups next to the view models built from them.
            _rankingPropertiesSourceInfo.Groups = groups;
            SetRankingPropertyGroups(groups.ToPropertiesViewModel(_unit));
        }

        /// <summary>
        /// Any change in any group may change validity or the selected property, so both are
        /// announced again.
        /// </summary>
        private void OnGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(ActiveProperty));
        }

        private void OnContinue(object parameter)
        {
            // The last argument is false only in advisor test mode; the two out results are
            // discarded.
            var values = MachiningFeaturesHelper.ExtractRankingPropertyValues(_rankingPropertyGroups, out _, out _, !GetApplicationConfiguration().IsAdvisorTestMode);
            // Keys become PropId names, as the ranking service expects.
            var rankingValues = values.ToDictionary(pv => ((PropId)pv.Key).ToString(), pv => pv.Value);
            // Machine and component ids fall back to 0 when no machine selector exists.
            var rankedItemsSourceInfo = new RankedItemsSourceInfo(_rankingPropertiesSourceInfo.SourceInfo, _rankingPropertiesSourceInfo.AllToolSourceInfo,
                rankingValues, null, MachineOptionViewModel?.SelectedMachineId ?? 0L, MachineOptionViewModel?.SelectedComponentId ?? 0L,
                _rankingPropertiesSourceInfo.MachineEfficiency);
            _assembly.RankToolItems(rankedItemsSourceInfo);
        }
    }
}
