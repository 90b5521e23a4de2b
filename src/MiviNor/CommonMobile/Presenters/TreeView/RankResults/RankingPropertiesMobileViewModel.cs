/*
 * A mobile presenter over one of two desktop view models: a `RankingPropertiesViewModel` or an
 * `AdapterAdvisorViewModel`, held in `DalViewModel`. Most getters read from the ranking model when
 * `DalViewModel` is one, and from the adapter model otherwise. `Initialize` builds the buttons and
 * navigation, then loads data on a long-running task. It replays the desktop property names
 * through `DalPropertyChanged` to build the groups, notification and active-property state, raises
 * the view notifications on the UI thread, and only then subscribes to live desktop changes.
 * Groups are converted from the desktop groups, and their active-property events push the selected
 * group back into the desktop model and refresh the Continue button.
 */
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor._Stubs;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MiviNor.CommonMobile.Presenters.TreeView.RankResults
{
    public class RankingPropertiesMobileViewModel : ModelBase, IModel, IModelWithDalViewModel
    {
        private readonly INavigationBarModelProducer2 _navigationBarModelProducer2;
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly FiltersPresenter _filtersPresenter;

        /// <summary>
        /// `_sidePanel` is created lazily by its getter. `_machineGroupBinder` is taken in
        /// `CreateGroups` and disposed in `Close`.
        /// </summary>
        private SidePanelContainerModel _sidePanel;
        private IEnumerable<FeaturePagePropertyGroup> _groups;
        private IDisposable _machineGroupBinder;

        public SidePanelContainerModel SidePanelMobileViewModel
        {
            get
            {
                // Built only on first read and only for a ranking model, using whatever `Filters`
                // holds at that moment. Later reads return the same panel even after
                // `RegenerateFilters` replaces `Filters`. For an adapter model this stays null.
                if (_sidePanel == null && DalViewModel is RankingPropertiesViewModel)
                    _sidePanel = ProductViewPresenter3.CreateSidePanelMobileModel(DalRankingViewModel.TabsCollection, Filters);
                return _sidePanel;
            }
        }

        public ActivityViewModel DalViewModel { get; set; }

        /// <summary>
        /// These two `as` casts make exactly one of them non-null when `DalViewModel` is one of the
        /// two supported types.
        /// </summary>
        public RankingPropertiesViewModel DalRankingViewModel
        {
            get { return DalViewModel as RankingPropertiesViewModel; }
        }

        public AdapterAdvisorViewModel DalAdapterViewModel
        {
            get { return DalViewModel as AdapterAdvisorViewModel; }
        }

        public NavigationBarModel NavigationBarModel { get; private set; }
        public ButtonWithImageModel ContinueButton { get; set; }
        public List<ButtonWithImageModel> BottomMenu { get; internal set; }
        public SmartSearchTreeViewTopPanel TopPanel { get; set; }
        public NotificationScreenViewModel Notification { get; set; }

        public IEnumerable<FeaturePagePropertyGroup> Groups
        {
            get { return _groups; }
            // The old groups are detached first, skipping null entries, so replaced groups no
            // longer change `SelectedGroup`. Every new group is then subscribed.
            internal set
            {
                if (_groups != null)
                {
                    foreach (var group in _groups)
                    {
                        if (group != null) group.ActivePropertyChanged -= GroupOnActivePropertyChanged;
                    }
                }
                _groups = value;
                if (_groups != null)
                {
                    // This flag becomes true once the first group has been visited. Only that
                    // group's first property is put into editing, and if the first group has no
                    // properties, no property is started at all.
                    var isVeryFirst = false;
                    foreach (var group in _groups)
                    {
                        group.ActivePropertyChanged += GroupOnActivePropertyChanged;
                        if (isVeryFirst) continue;
                        group.Properties.FirstOrDefault()?.StartEditing();
                        isVeryFirst = true;
                    }
                }
            }
        }

        public FiltersIntegration Filters { get; internal set; }

        public bool ShowProperties
        {
            // Falls back to true when the model is not a ranking model, so an adapter page always
            // shows its properties.
            get { return DalRankingViewModel?.IsRankingInputParametersAvailable ?? true; }
        }

        public bool ShowNotifications
        {
            // `ShowNotifications`, `ShowMenu`, `DalNotification`, `DalGroups` and
            // `DalContinueCommand` all read from the adapter model whenever `DalViewModel` is not
            // a ranking model.
            get { return DalRankingViewModel?.IsValidToShowNotificationMessages ?? DalAdapterViewModel.IsPropertiesAvailable; }
        }

        public bool ShowMenu
        {
            get { return DalRankingViewModel?.IsRankingInputParametersAvailable ?? DalAdapterViewModel.IsPropertiesAvailable; }
        }

        public NotificationMessageViewModel DalNotification
        {
            get { return DalRankingViewModel == null ? DalAdapterViewModel.Notification : DalRankingViewModel.Notification; }
        }

        private IList<MachiningFeatureGroupOfPropertiesViewModel> DalGroups
        {
            // Ranking models expose their groups as `RankingPropertyGroups` and adapter models as
            // `PropertyGroups`, which is why `DalPropertyChanged` reacts to both names.
            get { return DalRankingViewModel == null ? DalAdapterViewModel.PropertyGroups : DalRankingViewModel.RankingPropertyGroups; }
        }

        private ICommand DalContinueCommand
        {
            get { return DalRankingViewModel == null ? DalAdapterViewModel.ContinueCommand : DalRankingViewModel.ContinueCommand; }
        }

        public RankingPropertiesMobileViewModel(
            INavigationBarModelProducer2 navigationBarModelProducer2,
            FiltersPresenter filtersPresenter,
            IWorkflowAggregator workflowAggregator)
        {
            _filtersPresenter = filtersPresenter;
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer2 = navigationBarModelProducer2;
        }

        /// <summary>
        /// `Initialize` must run before any member that reads `DalViewModel` or `ContinueButton`.
        /// It returns before the data has loaded, and progress is tracked through `LoadingTask`.
        /// </summary>
        public void Initialize(ActivityViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            if (DalViewModel is RankingPropertiesViewModel)
            {
                // Only ranking models get a top panel. Its action switches the desktop view to
                // long cards on a background task and then tells the panel the new view type.
                TopPanel = new SmartSearchTreeViewTopPanel(FindView.List, () =>
                {
                    LoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
                        DalRankingViewModel.ViewType = FindView.LongCardDescriptor;
                        TopPanel.SetCurrentView(DalRankingViewModel.ViewType);
                    });
                });
            }
            // The Continue command runs on a long-running task. The button's action returns a
            // completed task at once instead of waiting, and the work is tracked through
            // `LoadingTask`.
            ContinueButton = new ButtonWithImageModel("/Icons/FromDesktop/tooladvisor.png", Resource.Continue, () =>
            {
                LoadingTask = TaskHelper.StartNewLongRunning(() =>
                {
                    if (DalViewModel is RankingPropertiesViewModel)
                        DalRankingViewModel.ContinueCommand.Execute(null);
                    else
                        DalAdapterViewModel.ContinueCommand.Execute(null);
                });
                return TaskHelper.CompletedTask;
            });

            BottomMenu = new List<ButtonWithImageModel> { ContinueButton };

            // The assembly comes from the ranking model, or else from the adapter's `__assembly`.
            // With neither present, `NavigationBarModel` stays null.
            var asm = DalRankingViewModel?.Assembly ?? DalAdapterViewModel?.__assembly;
            if (asm != null)
                NavigationBarModel = _navigationBarModelProducer2.GenerateNavigation(asm);

            // A ranking model supplies its own wait message. An adapter model gets the fixed
            // "loading ranking properties" resource text.
            LoadingMessage = DalRankingViewModel != null ? DalViewModel.WaitMessage : Resource.LoadingRankingProperties;

            LoadingTask = TaskHelper.StartNewLongRunning(() =>
            {
                try
                {
                    // The token source is created fresh for this single load. The data-update
                    // call's out value is discarded.
                    var tokenSource = new CancellationTokenSource();
                    object unused;
                    
                    ((ISupportsDataUpdate)DalViewModel).UpdateData(out unused, tokenSource);
                    // Subscription happens only at the end of this task, so these four replayed
                    // names are what build the initial groups, notification and flags. They go
                    // through the same handler that later serves live changes.
                    DalPropertyChanged(this, new PropertyChangedEventArgs("RankingPropertyGroups"));
                    DalPropertyChanged(this, new PropertyChangedEventArgs("Notification"));
                    DalPropertyChanged(this, new PropertyChangedEventArgs("IsValidToShowNotificationMessages"));
                    DalPropertyChanged(this, new PropertyChangedEventArgs("ActiveProperty"));
 
                    // This code runs on a background task, so each view notification is marshalled
                    // to the UI thread. `Groups` is raised here even if `CreateGroups` left it
                    // unset.
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("Groups");
                    });

                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("ShowMenu");
                    });
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("ShowNotifications");
                    });
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("ShowProperties");
                    });
                    // Filters are rebuilt before the `Filters` notification, so the view reads the
                    // new instance.
                    RegenerateFilters();
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("Filters");
                    });
                    RefreshButtons();
                    // Subscribing last means the replay above is not doubled by events from the
                    // load itself.
                    SubscribeToDalModelPropertyChanged(DalViewModel);
                }
                catch (Exception ex)
                {
                    // Any failure in the load is kept as an error view model instead of escaping
                    // the background task.
                    ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex);
                }
                
            });
        }

        public override Task Close()
        {
            // Disposes only the binder of this page's machine group, which may never have been
            // created, hence the null check.
            _machineGroupBinder?.Dispose();
            return base.Close();
        }

        /// <summary>
        /// `RegenerateFilters` acts only for ranking models and creates a new, already-shown
        /// filters object on every call. For adapter models `Filters` is left as it is.
        /// </summary>
        private void RegenerateFilters()
        {
            if (DalViewModel is RankingPropertiesViewModel)
                Filters = new FiltersIntegration(_filtersPresenter, _workflowAggregator.Session, DalRankingViewModel.Assembly, DalRankingViewModel.RankingPropertiesSourceInfo)
                {
                    FiltersShown = true
                };
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The base handler runs first, then the property name picks which part of this model
            // to rebuild or re-announce.
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == "RankingPropertyGroups" || args.PropertyName == "PropertyGroups")
            {
                CreateGroups();
                // `CreateGroups` can return without setting `Groups`, for example a ranking model
                // with no machine options. In that case no notification is sent unless groups
                // existed before.
                if (Groups != null)
                {
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged("Groups");
                    });
                }
            }
            else if (args.PropertyName == "Notification")
            {
                // A new notification screen model is built from whichever desktop model is active,
                // and the Continue button is re-evaluated alongside it.
                Notification = Bootstrapper.CreateNotificationScreenViewModel(DalNotification);
                TaskHelper.InvokeOnUIThread(() =>
                {
                    OnPropertyChanged("Notification");
                });
                RefreshButtons();
            }
            else if (args.PropertyName == "IsValidToShowNotificationMessages")
            {
                TaskHelper.InvokeOnUIThread(() =>
                {
                    OnPropertyChanged("ShowNotifications");
                });
            }
            else if (args.PropertyName == "ActiveProperty")
            {
                // A desktop `ActiveProperty` change is announced as `ActivePropertyInformation`,
                // whose getter rebuilds the block on every read.
                TaskHelper.InvokeOnUIThread(() =>
                {
                    OnPropertyChanged("ActivePropertyInformation");
                });
            }
            else if (args.PropertyName == "ExecuteAsyncTask")
            {
                // Copies the desktop model's current wait message so the loading overlay shows the
                // text of the task it is running.
                LoadingMessage = DalViewModel.WaitMessage;
                TaskHelper.InvokeOnUIThread(() =>
                {
                    OnPropertyChanged("LoadingMessage");
                });
            }
        }

        /// <summary>
        /// For a ranking model without a `MachineOptionViewModel`, `CreateGroups` logs "dry" and
        /// returns, keeping the previous groups. Otherwise it logs "live" and builds the groups.
        /// </summary>
        private void CreateGroups()
        {
            if (DalViewModel is RankingPropertiesViewModel)
            {
                Logger.Log.Debug("RankingPropertiesMobileViewModel.CreateGroups {0}", DalRankingViewModel.MachineOptionViewModel == null ? "dry" : "live");
                if (DalRankingViewModel.MachineOptionViewModel == null)
                    return;
            }

            var mergedGroups = new List<FeaturePagePropertyGroup>();
            if (DalViewModel is RankingPropertiesViewModel)
            {
                // The machine group is placed first in the list. The binder is read from the
                // static `FeaturePagePresenter._modelBinder` right after the group is created, and
                // `Close` disposes only the binder held at that point.
                var machineGroup = FeaturePagePresenter.CreateMachineGroup(DalRankingViewModel.MachineOptionViewModel);
                _machineGroupBinder = FeaturePagePresenter._modelBinder;
                mergedGroups.Add(machineGroup);
            }
            foreach (var originalGroup in DalGroups)
            {
                var convertedGroup = new FeaturePagePropertyGroup(originalGroup);
                // `SetAnyHandler` attaches a handler that receives this model as host, so every
                // `ActivePropertyChanged2` of the converted group recomputes the Continue button's
                // enabled state.
                this.SetAnyHandler(handler => convertedGroup.ActivePropertyChanged2 += handler,
                    handler => convertedGroup.ActivePropertyChanged2 -= handler,
                    (host, sender, e) => host.RefreshButtons());
                mergedGroups.Add(convertedGroup);
            }

            // Assigning through the setter re-wires `ActivePropertyChanged` on the new groups and
            // starts editing the first property of the first group.
            Groups = mergedGroups;
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            // The button's enabled state mirrors `CanExecute(null)` of the active desktop model's
            // continue command. It requires `Initialize` to have created `ContinueButton`.
            ContinueButton.Enabled = DalContinueCommand.CanExecute(null);

        }


        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel { get { return DalViewModel; } }
        /// <summary>
        /// Each group's active-property change makes that group the selected group in whichever
        /// desktop model is active.
        /// </summary>
        private void GroupOnActivePropertyChanged(FeaturePagePropertyGroup group, IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> property)
        {
            if (DalRankingViewModel != null)
                DalRankingViewModel.SelectedGroup = group.Group;
            else
                DalAdapterViewModel.SelectedGroup = group.Group;
        }

        public FeaturePagePresenter.PropertyInformationBlock ActivePropertyInformation
        {
            get
            {
                // Only ranking models provide an active property. For adapter models, or when
                // nothing is active, this returns null.
                var property = DalRankingViewModel?.ActiveProperty;
                if (property == null) return null;
                return new FeaturePagePresenter.PropertyInformationBlock
                {
                    Title = property.Caption,
                    Description = property.Description,
                    Image = AsyncAdvisorImageConverterHelper.GetImagePath(property.ImageId).UriToMobileImagePath()
                };
            }
        }

        public Enumerations.Constants.Units Unit
        {
            // The getter reads the unit from the active desktop model. The setter does not raise
            // `PropertyChanged`. It sets the wait message first, then assigns the unit on a
            // long-running task, so the change lands after the setter has returned.
            get { return DalRankingViewModel?.Unit ?? DalAdapterViewModel.Unit; }
            set
            {
                LoadingMessage = DalViewModel.WaitMessage;

                LoadingTask = TaskHelper.StartNewLongRunning(() =>
                {
                    if (DalRankingViewModel != null)
                        DalRankingViewModel.Unit = value;
                    else
                        DalAdapterViewModel.Unit = value;
                });
            }
        }
    }
}
