/*
 * Lets the user choose the NC machine for a job and shows that machine's spindles and turrets.
 * Enter starts a background load that refreshes the machine service, reads property groups and
 * asks the job owner for its machines. A continuation on the view model's TaskScheduler then
 * builds the list with a leading "None" entry and selects the job's current machine. Changing
 * SelectedMachine writes the choice to the job on a task and then rebuilds Components. Editing a
 * shared machine first asks the workgroup provider for a lock and opens the editor only when no
 * lock is needed or it succeeds; otherwise a collaboration notification gives the reason.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Common;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using MiviNor.Common.ClientLocalizableResources;
using EnumerationConstants = MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.View_Models.Job
{
    public class JobMachineViewModel : ActivityViewModel, IViewEnterOrLeave
    {
        private readonly IJob _job;

        /// <summary>
        /// Shared by the machine load and LockAndEditMachine. LockAndEditMachine replaces it, so a
        /// later Leave cancels the token of that edit call rather than the load's.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private MachineViewModel _selectedMachine;

        private ObservableCollection<MachineViewModel> _machines = new ObservableCollection<MachineViewModel>();

        private ObservableCollection<MachineComponentViewModel> _components = new ObservableCollection<MachineComponentViewModel>();

        private INcMachineService _ncMachineService;

        private ICommand _editCommand;

        private IList<IMachiningFeaturePropertyGroupOfProperties> _groups;

        private readonly IContext _context;

        #region properties

        public ICommand EditCommand
        {
            get
            {
                // Created once. CanEditMachine requires a real machine, and BuildComponents raises
                // a change for this property so the view re-reads it after a selection.
                return _editCommand ?? (_editCommand = new SimpleCommand(OnEditMachine, CanEditMachine));
            }
        }

        public ObservableCollection<MachineViewModel> Machines
        {
            get
            {
                return _machines;
            }
        }

        /// <summary>
        /// Gets or sets the selected machine information.
        /// </summary>
        public MachineViewModel SelectedMachine
        {
            get
            {
                return _selectedMachine;
            }
            set
            {
                // Reference comparison: assigning the same view model instance again neither
                // updates the job nor raises notifications.
                if (_selectedMachine == value)
                {
                    return;
                }

                _selectedMachine = value;

                // A null selection changes neither the job nor Components; only the two
                // notifications below are raised.
                if (_selectedMachine != null)
                {
                    // Returns before the job is updated. The notifications below fire immediately,
                    // while Components is rebuilt only when the task's continuation runs.
                    UpdateSelectedMachineAsync(_selectedMachine);
                }

                RaisePropertyChanged(() => SelectedMachine);
                RaisePropertyChanged(() => IsSelectedMachineValid);
            }
        }

        public bool IsSelectedMachineValid
        {
            get
            {
                // The leading "None" entry has a null MachineExt, so selecting it reports invalid.
                return _selectedMachine != null && _selectedMachine.MachineExt != null;
            }
        }

        public ObservableCollection<MachineComponentViewModel> Components
        {
            get
            {
                return _components;
            }
        }

        #endregion properties

        /// <summary>
        /// Nothing is loaded here; the machine list stays empty until Enter runs.
        /// </summary>
        public JobMachineViewModel(IContext context, IJob job, INcMachineService ncMachineService) : base(context)
        {
            _context = context;
            _job = job;
            _ncMachineService = ncMachineService;
        }

        #region interface methods

        /// <summary>
        /// Starts loading the machines asynchronously.
        /// </summary>
        public override void Enter(object obj)
        {
            // Without a job nothing is loaded, and Machines remains the empty collection created
            // at field initialisation.
            if (_job == null)
            {
                return;
            }

            // A new token for every Enter, so cancelling an earlier visit does not affect this
            // load.
            _cancellationTokenSource = new CancellationTokenSource();
            LoadMachinesAsync(_cancellationTokenSource.Token);
        }

        /// <summary>
        /// Cancels the cancellation token
        /// which is used in enter to load the machines.
        /// </summary>
        public override void Leave()
        {
            if (_cancellationTokenSource == null)
            {
                return;
            }

            _cancellationTokenSource.Cancel();
        }

        #endregion interface methods

        #region methods

        /// <summary>
        /// Loads the machines asynchronous.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        private void LoadMachinesAsync(CancellationToken token)
        {
            // IsBusy stays true until either the continuation below or the callback given to
            // LogExceptions clears it.
            IsBusy = true;
            WaitMessage = Resource.LoadingMachines;
            //get data in a separate thread
            var loadMachinesTask = new Task<IEnumerable<INcMachine>>(() =>
                {
                    // These three calls run off the calling thread, in this order, inside the load
                    // task.
                    _ncMachineService.RefreshNcMachines();
                    _groups = _ncMachineService.GetNcMachinePropertyGroups();
                    return _job.Info.Owner.GetMachines();
                });

            loadMachinesTask.LogExceptions(() =>
            {
                IsBusy = false;
            });

            // Runs on the view model's TaskScheduler. With TaskContinuationOptions.None it also
            // runs when the load task faults, and p.Result then throws an AggregateException.
            ExecuteAsyncTask = loadMachinesTask.ContinueWith((p) =>
            {
                IsBusy = false;
                UpdateMachines(p.Result, token);

            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler);

            //start the load machines task ( if any task is created it must be executed with task.start() method.)
            loadMachinesTask.Start();
        }

        /// <summary>
        /// Updates the machines.
        /// </summary>
        /// <param name="machines">The machines.</param>
        /// <param name="token">The token.</param>
        private void UpdateMachines(IEnumerable<INcMachine> machines, CancellationToken token)
        {
            // The token is checked only here. After Leave the load still runs to completion, but
            // its result is discarded and Machines is left unchanged.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // The "None" entry is always first, with no machine and no image service. With null or
            // empty input the list contains only this entry.
            var lstMachines = new List<MachineViewModel>()
            {
                new MachineViewModel(null, null)
                {
                    Name = Resource.None
                }
            };

            if (machines != null && machines.Any())
            {
                var imageCacheService = _context.Get<IImageCacheService>();
                lstMachines.AddRange(machines.Select(p => new MachineViewModel(new NcMachineExt(p), imageCacheService)));
            }

            // Replaces the collection instance instead of refilling it, which is why the Machines
            // change is raised below.
            _machines = new ObservableCollection<MachineViewModel>(lstMachines);

            // Writes _selectedMachine directly instead of going through the setter, so no
            // UpdateSelectedMachineAsync task is started for the initial selection.
            SelectDefaultMachine();

            RaisePropertyChanged(() => Machines);
            RaisePropertyChanged(() => SelectedMachine);
            RaisePropertyChanged(() => Components);
            RaisePropertyChanged(() => IsSelectedMachineValid);
        }

        private void SelectDefaultMachine()
        {
            _selectedMachine = null;

            // Matching is by machine Id. For example, if the job's current machine has Id 7, the
            // entry whose Machine.Id is 7 is selected. If the owner's list has no Id 7, the
            // fallback below selects "None" and the job's machine is left as it was.
            if (_job.GetCurrentNcMachine() != null)
            {
                _selectedMachine = _machines.FirstOrDefault(p => p.MachineExt != null && p.MachineExt.Machine.Id == _job.GetCurrentNcMachine().Id);
            }

            if (_selectedMachine != null)
            {
                //This should happen only when machine list is populated.
                SetJobMachine(_selectedMachine);
                // Components are rebuilt only on a match. On the fallback path _components keeps
                // whatever collection it already held.
                BuildComponents(_selectedMachine);
            }
            else
            {
                _selectedMachine = _machines.FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds the components.
        /// </summary>
        /// <param name="selectedMachineViewModel">The selected machine view model.</param>
        private void BuildComponents(MachineViewModel selectedMachineViewModel)
        {
            // The new collection is assigned before filling, so the adds below go through the
            // Components getter into this new instance.
            _components = new ObservableCollection<MachineComponentViewModel>();

            if (selectedMachineViewModel.MachineExt != null)
            {
                foreach (var spindle in selectedMachineViewModel.MachineExt.Machine.Spindles)
                {
                    // Spindles that are INcTurret become turret view models and all others become
                    // spindle view models, in the order of Machine.Spindles.
                    if (spindle is INcTurret)
                    {
                        var turretViewModel = new MachineTurretViewModel(spindle as INcTurret);
                        Components.Add(turretViewModel);
                    }
                    else
                    {
                        var spindleViewModel = new MachineSpindleViewModel(spindle);
                        Components.Add(spindleViewModel);
                    }
                }
            }

            RaisePropertyChanged(() => Components);
            RaisePropertyChanged(() => EditCommand);
        }

        /// <summary>
        /// Sets the job machine.
        /// </summary>
        /// <param name="machineViewModel">The machine view model.</param>
        private void SetJobMachine(MachineViewModel machineViewModel)
        {
            // Outcomes: "None" unsets any current machine. A real machine is set when none is
            // current, and replaces the current one when the ids differ. With equal ids nothing
            // changes.
            var currentMachine = _job.GetCurrentNcMachine();

            //reset job machine if set to Machine.None
            if (machineViewModel.MachineExt == null)
            {
                if (currentMachine != null)
                {
                    _job.UnsetCurrentNcMachine();
                }
            }
            else
            {
                if (currentMachine == null)
                {
                    _job.SetCurrentNcMachine(machineViewModel.MachineExt.Machine);
                }
                else if (currentMachine.Id != machineViewModel.MachineExt.Machine.Id)
                {
                    //clear current setting first.
                    _job.UnsetCurrentNcMachine();
                    //Set the new machine.
                    _job.SetCurrentNcMachine(machineViewModel.MachineExt.Machine);
                }
            }
        }

        /// <summary>
        /// Updates the selected machine asynchronous.
        /// </summary>
        /// <param name="selectedMachineViewModel">The selected machine view model.</param>
        private void UpdateSelectedMachineAsync(MachineViewModel selectedMachineViewModel)
        {
            // Cleared by the continuation or by the LogExceptions callback.
            IsBusy = true;

            //asynchronous action work
            var selectMachineTask = new Task(() =>
            {
                // The task is started on the view model's TaskScheduler, the same scheduler the
                // load continuation uses.
                SetJobMachine(selectedMachineViewModel);
            });

            selectMachineTask.LogExceptions(() =>
            {
                IsBusy = false;
            });

            // The continuation runs whether or not SetJobMachine threw. It builds components for
            // the view model captured here, even if SelectedMachine has changed again since.
            ExecuteAsyncTask = selectMachineTask.ContinueWith((tsk) =>
            {
                IsBusy = false;
                BuildComponents(selectedMachineViewModel);
            });

            //start the task ( if any task is created it must be executed with task.start() method.)
            selectMachineTask.Start(TaskScheduler);
        }

        private void OnEditMachine(object param)
        {
            var activity = _context.Get<IActivity>();

            // IsShared is nullable; only an explicit true goes through the lock path, and null or
            // false edits directly. Both paths read SelectedMachine.MachineExt, which
            // CanEditMachine requires to be non-null.
            if (SelectedMachine.MachineExt.Machine.IsShared == true)
            {
                LockAndEditMachine();
            }
            else
            {
                activity.MachineActions.EditMachine(SelectedMachine.MachineExt);
            }
        }

        private void LockAndEditMachine()
        {
            // Replaces the token source that Enter created for the machine load.
            _cancellationTokenSource = new CancellationTokenSource();

            this.ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var activity = _context.Get<IActivity>();
                    // Refreshes the user's workgroup before WorkgroupId is checked below.
                    activity.UserAccountActions.GetUserWorkGroup();
                    // A user without a workgroup who owns the machine gets null, meaning no lock
                    // is requested; the callback treats null the same as a successful lock.
                    if (!_context.GetUser().WorkgroupId.HasValue
                        && SelectedMachine.MachineExt.Machine.IsOwnedByCurrentUser == true)
                    {
                        return null;
                    }

                    var workgroupDataProvider = _context.GetProvider<IWorkgroupDataProvider>();

                    return workgroupDataProvider.LockUserNcMachine(SelectedMachine.MachineExt.Machine.Id);
                },
                (tok, result) =>
                {
                    var activity = _context.Get<IActivity>();
                    var dispatcherContext = _context.Get<IDispatcherContext>();

                    // The editor is opened via BeginInvoke on the dispatcher. SelectedMachine is
                    // read when that call runs, not when the lock was granted.
                    if (result == null || result.CollaborationOperationResult == CollaborationOperationResult.Success)
                    {
                        dispatcherContext.BeginInvoke(() =>
                        {
                            activity.MachineActions.EditMachine(SelectedMachine.MachineExt);
                        });
                    }
                    else
                    {
                        // Any non-success result becomes a notification, and the editor is not
                        // opened.
                        ShowError(result);
                    }
                },
                Resource.LoadingMachines, null);
        }

        private void ShowError(ICollaborationServiceResult result)
        {
            if (result == null)
            {
                return;
            }

            string errorMessage;

            switch (result.CollaborationOperationResult)
            {
                case CollaborationOperationResult.Undefined:
                case CollaborationOperationResult.UnknownError:
                    errorMessage = Resource.UnknownError;
                    break;

                // A missing machine is reported to the user as not authorised.
                case CollaborationOperationResult.MachineNotFound:
                    errorMessage = Resource.NotAuthorized;
                    break;

                case CollaborationOperationResult.NoUserWorkGroupFound:
                    errorMessage = Resource.UserNotInWorkgroup;
                    break;

                case CollaborationOperationResult.MachineAlreadyLocked:
                    // Names the holder of the lock when LockInfo is present, and uses the message
                    // without a name otherwise.
                    errorMessage = result.LockInfo != null
                        ? string.Format(Resource.MachineIsLockedBySomeOtherUserSession, result.LockInfo.LockedBy.DisplayName)
                        : Resource.MachineIsLockedBySomeOtherUserSessionNoName;
                    break;
                case CollaborationOperationResult.JobLockedWhileDeletingMachine:
                    errorMessage = result.LockInfo != null
                        ? string.Format(
                            Resource
                                .JobLockedWhileDeletingMachineUserName, result.LockInfo.LockedBy.DisplayName)
                        : Resource.JobLockedWhileDeletingMachine;
                    break;

                // Both results share the "machine is not shared" message.
                case CollaborationOperationResult.NotLockedByUser:
                case CollaborationOperationResult.MachineIsNotShared:
                    errorMessage = Resource.MachineIsNotShared;
                    break;

                // Any value not listed above falls back to the unknown-error message.
                default:
                    errorMessage = Resource.UnknownError;
                    break;
            }

            MessageHelper.ShowNotification(Resource.Collaboration,
                errorMessage, Client.ImageResources.StaticImageResource.MyGroupIcon);
        }

        private bool CanEditMachine(object param)
        {
            // Same test as IsSelectedMachineValid, so the edit command is disabled for the "None"
            // entry.
            return _selectedMachine != null && _selectedMachine.MachineExt != null;
        }

        #endregion methods
    }
}
