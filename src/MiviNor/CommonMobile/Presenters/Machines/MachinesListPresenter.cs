/*
 * Builds the UI model for a mobile screen that lists machines, on top of a data-layer
 * MachinesViewModel. The parameterless CreateModel creates that view model, registers it with the
 * workflow aggregator, and passes it to the overload, which wraps it in a Model and disables New
 * and Refresh when there is no user or the user is a guest. The Model turns the view model's
 * commands into six menu buttons and mirrors its Machines collection as tree items. It also
 * rebuilds a grouped property list whenever the selection changes. Data-layer property
 * notifications for Machines, ExecuteAsyncException and IsBusy flow through DalPropertyChanged and
 * refresh the items, selection, error message and busy flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.MobilePresenters.Presenters.TreeView.Models;
using System.Globalization;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.Machines
{
    /// <summary>
    /// Stateless factory: every CreateModel call produces a new Model, and the three injected
    /// dependencies are only handed on to the view model it builds.
    /// </summary>
    public class MachinesListPresenter
    {
        private readonly NcMachineController _machineController;
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly INcMachineService _machineService;

        public MachinesListPresenter(NcMachineController machineController, IWorkflowAggregator workflowAggregator, INcMachineService machineService)
        {
            _machineController = machineController;
            _workflowAggregator = workflowAggregator;
            _machineService = machineService;
        }

        /// <summary>
        /// Each call creates a new MachinesViewModel with its own AuthenticationService, so models
        /// from separate calls share no selection or loading state.
        /// </summary>
        public Model CreateModel()
        {
            Logger.Log.Info("MachinesListPresenter Create Model");
            var authenticationService = new AuthenticationService();
            var viewModel = new MachinesViewModel(_workflowAggregator.ApplicationContext, _machineService, _machineController, authenticationService);
            // The view model is registered as the aggregator's active data-layer view model before
            // the UI model wraps it.
            _workflowAggregator.SetActiveViewModelForDal(viewModel);
            return CreateModel(viewModel);
        }

		/// <summary>
		/// Takes an already built view model, so a caller can reuse one instead of creating a fresh
		/// one.
		/// </summary>
		public Model CreateModel(MachinesViewModel dalViewModel)
		{
			Logger.Log.Info ("MachinesListPresenter Create Model");
			Model model = new Model (dalViewModel, _workflowAggregator);
			// A missing user and a guest user are treated the same way. These Enabled values are
			// set after the Model constructor has run UpdateButtonsState, and any later
			// UpdateButtonsState call reassigns them from CanExecute.
			if (_workflowAggregator.User == null || _workflowAggregator.User.IsGuest) {
				model.PromptUserToLogIn = true;
				model.NewMachineButton.Enabled = false;
				model.RefreshButton.Enabled = false;
			}
			return model;
		}

        /// <summary>
        /// The bindable UI model: it owns the button models, the tree items and the
        /// selected-machine details, and delegates every action to the wrapped MachinesViewModel.
        /// </summary>
        public class Model : ModelBase, ITreeViewItems, IClosingAwareModel, IModelWithDalViewModel, IModel
        {
            private readonly IWorkflowAggregator _workflowAggregator;
            private MachineViewModel _selectedMachine;
            private ISingleTreeItemModel _selectedItem;

            public MachinesViewModel ViewModel { get; set; }
            public NavigationBarModel NavigationBarModel { get; private set; }

			/// <summary>
			/// Set only by the presenter; the view reads it to decide whether to call
			/// ShowPromptUserToLogIn.
			/// </summary>
			public bool PromptUserToLogIn { get; internal set; }

			public void ShowPromptUserToLogIn() {
				_workflowAggregator.ShowSignInPopupAndRedirectToStartScreenIfSucceeded();
			}

            public List<ButtonWithImageModel> Menu { get; internal set; }
            public ButtonWithImageModel NewMachineButton { get; private set; }
            public ButtonWithImageModel RefreshButton { get; private set; }
            public ButtonWithImageModel SendToButton { get; private set; }
            public ButtonWithImageModel CopyMachineButton { get; private set; }
            public ButtonWithImageModel DeleteMachineButton { get; private set; }
            public ButtonWithImageModel EditMachineButton { get; private set; }


            /// <summary>
            /// The setter runs its steps in order. It stores the value and pushes it to the view
            /// model first, so the CanExecute checks in UpdateButtonsState see the new selection.
            /// It then rebuilds the detail groups and finally raises the change notification.
            /// </summary>
            public MachineViewModel SelectedMachine
            {
                get { return _selectedMachine; }
                set
                {
                    _selectedMachine = value;
                    ViewModel.SelectedMachine = _selectedMachine;
                    UpdateButtonsState();
                    UpdateSelectedMachineProperties();
                    OnPropertyChanged("SelectedMachine");
                }
            }

            /// <summary>
            /// The setter reads Model from the new value and casts it, so a null item or an item
            /// whose Model is not a MachineViewModel throws instead of clearing the selection.
            /// </summary>
            public ISingleTreeItemModel SelectedItem
            {
                get { return _selectedItem; }
                set
                {
                    _selectedItem = value;
                    SelectedMachine = (MachineViewModel) _selectedItem.Model;
                }
            }

            /// <summary>
            /// A snapshot built by UpdateItems; it does not follow later changes to the Machines
            /// collection until the view model raises a Machines notification.
            /// </summary>
            public IList<ISingleTreeItemModel> Items { get; private set; }

            public List<MachineInfoItem> GeneralMachineInformationProperties { get; private set; }

            public ObservableCollection<MachineViewModel> Machines
            {
                get { return ViewModel.Machines; }
            }

            /// <summary>
            /// Subscribes to the view model first, so data-layer notifications raised while the
            /// buttons and items are being built still reach DalPropertyChanged.
            /// </summary>
            public Model(MachinesViewModel viewModel, IWorkflowAggregator workflowAggregator)
            {
                _workflowAggregator = workflowAggregator;
                ViewModel = viewModel;
                SubscribeToDalModelPropertyChanged(viewModel);

                // Each button action returns an already completed task. Long work is exposed
                // through LoadingTask or NonUiLoadingTask instead.
                NewMachineButton = new ButtonWithImageModel("/Icons/FromDesktop/addmachineicon.png", Resource.NewMachine, () =>
                {
                    ViewModel.AddCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                });

                EditMachineButton = new ButtonWithImageModel("/Icons/FromDesktop/editmachine.png", Resource.Edit, () =>
                {
                    ViewModel.EditCommand.Execute(null);
                    // ExecuteAsyncTask and WaitMessage are read after Execute, so LoadingTask
                    // refers to whatever task the command left on the view model.
                    LoadingMessage = ViewModel.WaitMessage;
                    LoadingTask = ViewModel.ExecuteAsyncTask;
                    return TaskHelper.CompletedTask;
                });

                DeleteMachineButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete, () =>
                {
                    // DeleteMachine is not awaited here; its task is handed to NonUiLoadingTask
                    // instead of LoadingTask.
                    NonUiLoadingTask = DeleteMachine();
                    return TaskHelper.CompletedTask;
                });

                CopyMachineButton = new ButtonWithImageModel("/Icons/FromDesktop/copy.png", Resource.Copy, () =>
                {
                    Logger.Log.Info("Copy machine");
                    if (SelectedMachine != null)
                        Logger.Log.Info("   Machine name: " + SelectedMachine.Name);

                    ViewModel.CopyCommand.Execute(null);
                    LoadingMessage = ViewModel.WaitMessage;
                    LoadingTask = ViewModel.ExecuteAsyncTask;
                    return TaskHelper.CompletedTask;
                });

                SendToButton = new ButtonWithImageModel("/Icons/FromDesktop/sendmachine.png", Resource.SendTo, () =>
                {
                    // The send command runs inside a task started through
                    // TaskHelper.StartNewLongRunning, and that task is tracked as
                    // NonUiLoadingTask.
                    NonUiLoadingTask = TaskHelper.StartNewLongRunning(() => { ViewModel.SendCopyToCommand.Execute(null); }, true, false, true, default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests());
                    return TaskHelper.CompletedTask;
                });

                RefreshButton = new ButtonWithImageModel("/Icons/FromDesktop/refresh.png", Resource.Refresh, () =>
                {
                    ViewModel.RefreshCommand.Execute(null);
                    LoadingMessage = Resource.LoadingMachines;
                    LoadingTask = ViewModel.ExecuteAsyncTask;
                    return TaskHelper.CompletedTask;
                });

                // List order is the order the menu shows the buttons in.
                Menu = new List<ButtonWithImageModel> {
                    NewMachineButton, EditMachineButton, DeleteMachineButton, CopyMachineButton, SendToButton, RefreshButton
                };

                LoadingMessage = Resource.LoadingMachines;
                // Until the first load finishes, the loading indicator shows LoadingMachines and
                // waits on a task built from the condition that the view model is not busy.
                LoadingTask = TaskHelper.ComplexTask(() => !ViewModel.IsBusy); //call A-SYNC the very first time 

                // Starts empty so the view can bind before any machine is selected.
                GeneralMachineInformationProperties = new List<MachineInfoItem>();

                // Initial button states and tree items come from whatever the view model holds at
                // construction time.
                UpdateButtonsState();
                UpdateItems();

                if (ViewModel.ExecuteAsyncTask != null)
                {
                    // The continuation is attached only when a load task exists. Once that task
                    // finishes, button states and machine details are refreshed.
                    ViewModel.ExecuteAsyncTask.ContinueWithSynchronously(x => //synchronously so that we see the changes while fitering and we don't have to filter twice
                    {
                        UpdateButtonsState();
                        UpdateSelectedMachineProperties();
                    });
                }
            }

            /// <summary>
            /// Logs the selection, then runs DeleteCommand on a thread-pool task. Once that
            /// returns, it points the loading indicator at the view model's current async task and
            /// wait message.
            /// </summary>
            public async Task DeleteMachine()
            {
                Logger.Log.Info("Delete machine");
                if (SelectedMachine != null)
                    Logger.Log.Info("   Machine name: " + SelectedMachine.Name);

                await Task.Factory.StartNew(() => ViewModel.DeleteCommand.Execute(null));
                LoadingMessage = ViewModel.WaitMessage;
                LoadingTask = ViewModel.ExecuteAsyncTask;
            }

            /// <summary>
            /// Keeps the selection valid after the list changes. For example, with three machines
            /// and a selection that is not among them, or a null selection, the first machine is
            /// chosen; with an empty list the selection becomes null; with a null list it is left
            /// unchanged.
            /// </summary>
            private void UpdateSelectedMachine()
            {
                if (Machines != null && Machines.Any() && !Machines.Contains(SelectedMachine))
                {
                    SelectedMachine = Machines.First();
                }
                else if (Machines != null && !Machines.Any())
                {
                    SelectedMachine = null;
                }
            }

            /// <summary>
            /// Builds a fresh list of titled groups. The first group is untitled and holds name,
            /// hourly cost, efficiency, creator, last modifier and notes. Each turret or spindle
            /// component then adds its own group. With no selection the list is empty.
            /// </summary>
            private void UpdateSelectedMachineProperties()
            {
                var machineProperties = new List<MachineInfoItem>();

                if (SelectedMachine != null)
                {
                    //order of properties in list
                    machineProperties.Add(new MachineInfoItem
                    {
                        Title = "",
                        Properties =
                        {
                            new MachineInfoPropety(Resource.MachineName, SelectedMachine.Name),
                            new MachineInfoPropety(
                                Resource.MachineHourlyCost + ":",
                                SelectedMachine.MachineHourlyCost.ToString(CultureInfo.CurrentCulture)),
                            new MachineInfoPropety(
                                Resource.MachineEfficiency + ":",
                                SelectedMachine.Efficiency.ToString(CultureInfo.CurrentCulture)),
                            new MachineInfoPropety(
                                Resource.CreatedBy + ":",
                                SelectedMachine.MachineExt.Machine.MachineInfo.CreatedBy),
                            new MachineInfoPropety(
                                Resource.LastModifiedBy + ":",
                                SelectedMachine.MachineExt.Machine.MachineInfo.LastModifiedBy),
                            new MachineInfoPropety(
                                Resource.Notes + ":",
                                SelectedMachine.Comments)
                        },
                    });

                    // Components are visited in collection order. A component of neither type adds
                    // no group; a component that matches both casts adds both groups.
                    foreach (var component in SelectedMachine.Components)
                    {
                        var turret = component as MachineTurretViewModel;
                        var spindle = component as MachineSpindleViewModel;

                        if (turret != null)
                        {
                            //order of properties in list
                            machineProperties.Add(new MachineInfoItem
                            {
                                Title = Resource.TurretToolSpindle,
                                Properties =
                                {
                                    new MachineInfoPropety(Resource.ComponentName, turret.ComponentName),
                                    new MachineInfoPropety(Resource.MaximumPower, turret.MaximumPower.ToString(CultureInfo.CurrentCulture)),
                                    new MachineInfoPropety(Resource.MaximumTorque, turret.MaximumTorque.ToString(CultureInfo.CurrentCulture))
                                },
                            });
                        }

                        if (spindle != null)
                        {
                            //order of properties in list
                            machineProperties.Add(new MachineInfoItem
                            {
                                Title = Resource.Spindle,
                                Properties =
                                {
                                    new MachineInfoPropety(Resource.ComponentName, spindle.ComponentName),
                                    new MachineInfoPropety(Resource.SpeedAtMaxPower, spindle.MaximumSpindleSpeed.ToString(CultureInfo.CurrentCulture)),
                                    new MachineInfoPropety(Resource.MaximumPower, spindle.MaximumPower.ToString(CultureInfo.CurrentCulture)),
                                    new MachineInfoPropety(Resource.MaximumTorque, spindle.MaximumTorque.ToString(CultureInfo.CurrentCulture)),
                                },
                            });
                        }
                    }
                }

                // The whole list is replaced rather than edited, so the notification lets bound
                // views pick up the new instance.
                GeneralMachineInformationProperties = machineProperties;
                OnPropertyChanged("GeneralMachineInformationProperties");
            }

            /// <summary>
            /// Maps each machine to a tree item. The padlock overlay image is set only for locked
            /// machines, while the tooltip is always built from LockedByUserName. A null Machines
            /// collection gives an empty list.
            /// </summary>
            private void UpdateItems()
            {
                if (ViewModel.Machines != null)
                {
                    Items = ViewModel.Machines.
                        Select(x =>
                        {
                            var model = new SingleTreeItemModel
                            {
                                Title = x.Name,
                                Image = x.ImageUri.UriToMobileImagePath(),
                                Model = x,
                                OverlayImage1 = new OverlayImage
                                {
                                    Alignment = OverlayImageAlignment.BottomRight,
                                    Image = x.IsLocked ? "/Icons/FromDesktop/padlock.png" : null,
                                    Tooltip = new FormattedText(x.LockedByUserName)
                                }
                            };
                            return (ISingleTreeItemModel)model;
                        }).ToList();
                }
                else
                    Items = new List<ISingleTreeItemModel>();
                OnPropertyChanged("Items");
            }

            /// <summary>
            /// Property names compared against data-layer notifications in DalPropertyChanged.
            /// </summary>
            private static readonly string MachinesPropertyName = "Machines";
            private static readonly string ExecuteAsyncExceptionPropertyName = "ExecuteAsyncException";
            /// <summary>
            /// Forwards to the base handler first, then reacts to three property names. On Machines
            /// it raises notifications, rebuilds Items, and then calls UpdateSelectedMachine, whose
            /// setter can raise SelectedMachine and rebuild the details a second time.
            /// </summary>
            protected override void DalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
            {
                base.DalPropertyChanged(sender, propertyChangedEventArgs);
                
                if (propertyChangedEventArgs.PropertyName == MachinesPropertyName )
                {
                    OnPropertyChanged("Machines");
                    UpdateItems();
                    OnPropertyChanged("SelectedMachine");
                    OnPropertyChanged("GeneralMachineInformationProperties");
                    UpdateSelectedMachine();
                }
                else if (propertyChangedEventArgs.PropertyName == ExecuteAsyncExceptionPropertyName)
                {
                    // Turns the view model's async exception into an error view model that the UI
                    // model exposes as ExceptionMessage.
                    ExceptionMessage = Bootstrapper.CreateErrorViewModel(ViewModel.ExecuteAsyncException, "", false);
                }
                else if (propertyChangedEventArgs.PropertyName == nameof(IsBusy))
                {
                    // Copies the data-layer busy flag onto this model, which matches on the name
                    // IsBusy.
                    IsBusy = DalViewModel.IsBusy;
                }

            }

            /// <summary>
            /// Each button mirrors its command's CanExecute. This runs on selection changes, at
            /// construction, and after the initial load, so enablement follows the current
            /// selection.
            /// </summary>
            public void UpdateButtonsState()
            {
                NewMachineButton.Enabled = ViewModel.AddCommand.CanExecute(null);
                EditMachineButton.Enabled = ViewModel.EditCommand.CanExecute(null);
                DeleteMachineButton.Enabled = ViewModel.DeleteCommand.CanExecute(null);
                CopyMachineButton.Enabled = ViewModel.CopyCommand.CanExecute(null);
                SendToButton.Enabled = ViewModel.SendCopyToCommand.CanExecute(null);
                RefreshButton.Enabled = ViewModel.RefreshCommand.CanExecute(null);
            }

            /// <summary>
            /// Closing only runs the base close and completes immediately.
            /// </summary>
            public override Task Close()
            {
                base.Close();
                return TaskHelper.CompletedTask;
            }

            /// <summary>
            /// Exposes the same wrapped view model through the IAsyncEnabledViewModel interface;
            /// DalPropertyChanged reads IsBusy from it.
            /// </summary>
            public IAsyncEnabledViewModel DalViewModel {
                get { return ViewModel; }
            }
        }
    }
}
