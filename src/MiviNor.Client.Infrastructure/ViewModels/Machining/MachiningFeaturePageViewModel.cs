/*
 * Drives the input page for one machining feature leaf. Initialize stores the assembly, providers
 * and materials, then builds the machine selection on a worker task and loads the feature's
 * parameter groups there. LoadPropertyGroups fetches the groups for the current units and turns
 * them into property view models. It puts a material choice at the head of the first group and
 * hooks each group so that any change refreshes IsValid, ErrorMessage and ActiveProperty. Changing
 * Units runs that load again. Continue collects the entered values and the machine choice, writes
 * them onto the source info and has the assembly start the feature strategy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Data.NcMachine;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The input page of a machining feature: its parameter groups, the workpiece material and
    /// the machine. Continue starts the feature's machining strategy with the entered values.
    /// </summary>
    public class MachiningFeaturePageViewModel : ActivityViewModel
    {
        private readonly IActivity _activity;
        private IToolAssembly _assembly;
        private IFeaturesTreeDataProvider _featuresTreeDataProvider;
        private IMachinesDataProvider _machinesDataProvider;
        private IList<IMaterialInfo> _materials;
        private Units _units;
        /// <summary>
        /// Starts empty so IsValid and ErrorMessage can be read before the first load; IsValid is
        /// false while the list is empty.
        /// </summary>
        private IList<MachiningFeatureGroupOfPropertiesViewModel> _featurePropertyGroups = new List<MachiningFeatureGroupOfPropertiesViewModel>();
        private MachiningFeatureGroupOfPropertiesViewModel _selectedGroup;
        /// <summary>
        /// Starts as a completed task, so LoadingTask is not null before Initialize starts a real
        /// load.
        /// </summary>
        private Task _loadingTask = Task.CompletedTask;
        private ICommand _continueCommand;

        public MachiningFeaturePageViewModel(IContext context, IActivity activity)
            : base(context)
        {
            _activity = activity;
        }

        public IFeatureItemsLeafSourceInfo __sourceInfo { get; private set; }

        /// <summary>
        /// Throws if read before Initialize has set the source info; ShowMachineOptions checks
        /// __sourceInfo before it reaches this.
        /// </summary>
        private IMachiningFeature Feature => __sourceInfo.FeatureNode.FeatureInformation;

        public string FeatureName => __sourceInfo?.Name;

        public int ImageId => __sourceInfo?.ImageId ?? 0;

        public Task LoadingTask
        {
            get { return _loadingTask; }
            private set
            {
                _loadingTask = value;
                RaisePropertyChanged(nameof(LoadingTask));
            }
        }

        public IList<MachiningFeatureGroupOfPropertiesViewModel> FeaturePropertyGroups => _featurePropertyGroups;

        public bool FeatureParametersNotAvailable { get; private set; }

        public NotificationMessageViewModel Notification { get; private set; }

        public MachineOptionsSelectionViewModel MachineOptionViewModel { get; private set; }

        /// <summary>
        /// Machines are offered unless the feature is one machines are not supported for.
        /// </summary>
        public bool ShowMachineOptions => __sourceInfo != null && _machinesDataProvider != null
                                          && !MachiningFeaturesHelper.NotSupportedFeaturesForMachines.Contains(Feature.ObjectId);

        /// <summary>
        /// Changing the units loads the parameter groups again in the new units.
        /// </summary>
        public Units Units
        {
            get { return _units; }
            set
            {
                if (_units == value)
                {
                    return;
                }
                _units = value;
                RaisePropertyChanged(nameof(Units));
                // The reload runs on a worker thread and replaces LoadingTask. A load that is
                // already running is neither awaited nor cancelled.
                LoadingTask = Task.Run(() => LoadPropertyGroups());
            }
        }

        public MachiningFeatureGroupOfPropertiesViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                // ActiveProperty depends on the selected group, so it is raised only when the
                // selection actually changed.
                if (SetProperty(ref _selectedGroup, value, nameof(SelectedGroup)))
                {
                    RaisePropertyChanged(nameof(ActiveProperty));
                }
            }
        }

        public IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> ActiveProperty => _selectedGroup?.SelectedProperty;

        /// <summary>
        /// Only used properties count. An optional property the user never touched is skipped, and
        /// a mandatory one counts from the start because the base class marks it used.
        /// </summary>
        public bool IsValid => _featurePropertyGroups.Any() && UsedProperties().Where(p => p.IsMandatory).All(p => p.IsValid);

        /// <summary>
        /// Gives the message of the first failing mandatory property in group order, or an empty
        /// string, never null.
        /// </summary>
        public string ErrorMessage => UsedProperties().FirstOrDefault(p => p.IsMandatory && !p.IsValid)?.ErrorMessage ?? string.Empty;

        public bool ReturnToFeatureListCommandIsAvailable => GetCurrentJob()?.CurrentFeature != null;

        /// <summary>
        /// The command is created once, on first read; its CanExecute reads IsValid each time it is
        /// asked.
        /// </summary>
        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new SimpleCommand(OnContinue, p => IsValid));

        public void Initialize(IToolAssembly assembly, IFeatureItemsLeafSourceInfo sourceInfo, Units unit,
            IFeaturesTreeDataProvider featuresTreeDataProvider, IMachinesDataProvider machinesDataProvider,
            IList<IMaterialInfo> materials, IApplicationConfiguration configuration)
        {
            // The assembly and the source info are required. The providers may be null, and a null
            // machines provider hides the machine options.
            _assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
            __sourceInfo = sourceInfo ?? throw new ArgumentNullException(nameof(sourceInfo));
            _featuresTreeDataProvider = featuresTreeDataProvider;
            _machinesDataProvider = machinesDataProvider;
            // A null material list becomes empty, and then no material property is added.
            _materials = materials ?? new List<IMaterialInfo>();
            // The backing field is written instead of Units, so the setter does not start a second
            // load next to the one below.
            _units = unit;
            WaitMessage = Resource.LoadingFeatures;
            LoadingTask = Task.Run(() =>
            {
                // Machines are read only when the options are shown; otherwise the selection view
                // model gets null.
                var machines = ShowMachineOptions ? _machinesDataProvider.GetMachinesForCurrentUser() : null;
                // The callback pushes a new machine page onto the navigation history; the machine
                // and spindle ids saved on the source info are passed in.
                MachineOptionViewModel = new MachineOptionsSelectionViewModel(machines, Get<Services.IImageCacheService>(),
                    () => _assembly.CurrentNavigationHistory.AddHistoryPage(new NcMachineExt()), sourceInfo.MachineId, sourceInfo.SpindleId);
                RaisePropertyChanged(nameof(MachineOptionViewModel));
                // Groups load on the same worker thread after the machine view model exists.
                LoadPropertyGroups();
            });
        }

        /// <summary>
        /// Coming back from adding a machine, the machines are read again and the new machine is
        /// selected.
        /// </summary>
        public void BeforeReturnFromAddNewMachine(object currentCursor, object newWouldBeCursor, CancelEventArgs args)
        {
            // The handler unsubscribes itself first, so it runs once per subscription, even when
            // it returns early.
            _assembly.CurrentNavigationHistory.BreadCrumbGoingBackwardEvent -= BeforeReturnFromAddNewMachine;
            var newMachine = (currentCursor as INcMachineExt)?.Machine;
            if (newMachine == null || MachineOptionViewModel == null)
            {
                return;
            }
            // The machines are read again so the list includes the one created on the pushed page,
            // and that machine's id is passed with 0 as the component id.
            MachineOptionViewModel.UpdateMachines(_machinesDataProvider.GetMachinesForCurrentUser(), newMachine.Id, 0L);
        }

        private void LoadPropertyGroups()
        {
            IList<IMachiningFeaturePropertyGroupOfProperties> groups;
            try
            {
                // Feature reads the source info, so this needs Initialize to have run.
                groups = _featuresTreeDataProvider.GetFeatureGroupsByFeatureId(_units, Feature.ObjectId);
            }
            catch (Exception ex)
            {
                // A failed call is recorded and treated as no groups, so the page shows the
                // notification and the exception does not escape the worker task.
                ExceptionsCollector.Add(ex);
                groups = null;
            }

            // A null result and an empty list both mark the parameters as not available.
            FeatureParametersNotAvailable = groups == null || !groups.Any();
            Notification = FeatureParametersNotAvailable
                ? new NotificationMessageViewModel(Resource.UnableToRetrieveRankingInputParameters, MessageBoxImage.Error, NotificationMessageViewModel.SupportTypeToShow.None)
                : null;
            var viewModels = (groups ?? new List<IMachiningFeaturePropertyGroupOfProperties>()).ToPropertiesViewModel(_units);
            // The material is added only when there is at least one group and at least one
            // material.
            if (viewModels.Any() && _materials.Any())
            {
                // The workpiece material is entered with the first group; the job's material
                // comes first in the list and is preselected.
                var material = new MachiningFeatureMaterialProperty("Material", Resource.Material, (int)PropId.WorkpieceMaterial, 0, Resource.Material, _materials)
                {
                    SelectedMaterialInfo = _materials.First()
                };
                viewModels.First().FeatureProperties.Insert(0, new MachiningFeatureMaterialPropertyViewModel(material));
            }
            // Handlers are removed from the old groups before the list is replaced, so groups that
            // were dropped no longer raise page changes.
            foreach (var group in _featurePropertyGroups)
            {
                group.PropertyChanged -= OnGroupPropertyChanged;
            }
            _featurePropertyGroups = viewModels;
            foreach (var group in _featurePropertyGroups)
            {
                group.PropertyChanged += OnGroupPropertyChanged;
            }
            // The first group is selected, or none when the list is empty; the field is written
            // directly and the changes are raised below.
            _selectedGroup = _featurePropertyGroups.FirstOrDefault();
            RaisePropertyChanged(nameof(FeaturePropertyGroups));
            RaisePropertyChanged(nameof(SelectedGroup));
            RaisePropertyChanged(nameof(IsValid));
        }

        private void OnGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsValid));
            RaisePropertyChanged(nameof(ErrorMessage));
            RaisePropertyChanged(nameof(ActiveProperty));
        }

        private IEnumerable<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> UsedProperties()
        {
            return MachiningFeaturesHelper.GetFlattenedPropertiesList(_featurePropertyGroups).Where(p => p.IsUsed);
        }

        private void OnContinue(object parameter)
        {
            // The second argument is true unless the application runs in advisor test mode.
            var parameters = MachiningFeaturesHelper.ExtractAllPropertyValues(_featurePropertyGroups, !GetApplicationConfiguration().IsAdvisorTestMode);
            // The machine ids stored here are the ones Initialize passes to the machine selection
            // when the page is opened again for this source info.
            __sourceInfo.Parameters = parameters;
            // When there are no machine options, both ids are 0.
            var machineId = MachineOptionViewModel?.SelectedMachineId ?? 0L;
            var componentId = MachineOptionViewModel?.SelectedComponentId ?? 0L;
            __sourceInfo.MachineId = machineId;
            __sourceInfo.SpindleId = componentId;
            _assembly.StartAdvisorFeatureStrategy(Feature, parameters, _units, machineId, componentId);
        }
    }
}
