/*
 * Page that lists the current user's machines and acts on the selected one. The constructor wires
 * six commands and starts the first load at once. Loading, deleting and copying run through
 * ExecuteAsync with a busy message. Each worker is wrapped in Report, so a failure is stored in
 * ExecuteAsyncException before it is rethrown. Delete and copy both end by reloading, which
 * replaces Machines with a new collection; SelectedMachine is not reset here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data.NcMachine;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// The user's machines with the commands acting on the selected one. A guest sees no machines
    /// and cannot add one.
    /// </summary>
    public class MachinesViewModel : ActivityViewModel
    {
        private readonly INcMachineService _machineService;
        private readonly IMachineActions _machineActions;
        private readonly IAuthenticationService _authenticationService;
        private ObservableCollection<MachineViewModel> _machines;
        private MachineViewModel _selectedMachine;
        private Exception _executeAsyncException;

        public MachinesViewModel(IContext context, INcMachineService machineService, IMachineActions machineActions,
            IAuthenticationService authenticationService) : base(context)
        {
            _machineService = machineService;
            _machineActions = machineActions;
            _authenticationService = authenticationService;

            // Add and Refresh need a logged-in user. The other four commands need a selected
            // machine that has a Machine, which keeps their bodies from dereferencing null.
            AddCommand = new SimpleCommand(o => _machineActions.AddMachine(), o => _authenticationService.IsCurrentUserLoggedIn());
            EditCommand = new SimpleCommand(o => ExecuteAsync(() => _machineActions.OnOpenMachine(SelectedMachine.MachineExt)), o => IsMachineSelected);
            DeleteCommand = new SimpleCommand(o => DeleteSelectedMachine(), o => IsMachineSelected);
            CopyCommand = new SimpleCommand(o => CopySelectedMachine(), o => IsMachineSelected);
            // Unlike Edit, sending runs directly on the calling thread rather than through
            // ExecuteAsync.
            SendCopyToCommand = new SimpleCommand(o => _machineActions.SendMachine(SelectedMachine.MachineExt), o => IsMachineSelected);
            RefreshCommand = new SimpleCommand(o => LoadMachines(), o => _authenticationService.IsCurrentUserLoggedIn());

            // The machines are loaded as soon as the view model is built.
            LoadMachines();
        }

        public ObservableCollection<MachineViewModel> Machines
        {
            get { return _machines; }
            private set
            {
                // HasNoMachines is raised only when the collection instance changes, and every
                // load assigns a new one.
                if (SetProperty(ref _machines, value, nameof(Machines)))
                    RaisePropertyChanged(nameof(HasNoMachines));
            }
        }

        /// <summary>True until machines have loaded, and when the user has none.</summary>
        public bool HasNoMachines => Machines == null || Machines.Count == 0;

        public MachineViewModel SelectedMachine
        {
            get { return _selectedMachine; }
            set { SetProperty(ref _selectedMachine, value, nameof(SelectedMachine)); }
        }

        /// <summary>
        /// The failure of the last background load or change; null while none failed.
        /// </summary>
        public Exception ExecuteAsyncException
        {
            get { return _executeAsyncException; }
            private set { SetProperty(ref _executeAsyncException, value, nameof(ExecuteAsyncException)); }
        }

        public ICommand AddCommand { get; }
        public ICommand EditCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand CopyCommand { get; }
        public ICommand SendCopyToCommand { get; }
        public ICommand RefreshCommand { get; }

        private bool IsMachineSelected => SelectedMachine?.MachineExt?.Machine != null;

        private void LoadMachines()
        {
            // The image cache is fetched before the background work starts, and the worker
            // captures it.
            var imageCacheService = Get<IImageCacheService>();
            ExecuteAsync(CancellationToken.None,
                () => Report(() =>
                {
                    // A guest gets an empty list, so Machines becomes empty and HasNoMachines is
                    // true.
                    if (!_authenticationService.IsCurrentUserLoggedIn())
                        return new List<MachineViewModel>();
                    // The service refreshes its machines before they are read, so each reload goes
                    // beyond what the service already holds.
                    _machineService.RefreshNcMachines();
                    return _machineService.GetMachinesForCurrentUser()
                        .Select(machine => new MachineViewModel(new NcMachineExt(machine), imageCacheService)).ToList();
                }),
                (token, machines) => Machines = new ObservableCollection<MachineViewModel>(machines),
                Resource.LoadingMachines);
        }

        /// <summary>
        /// A refused delete, such as a machine locked by another user, is shown and the list is
        /// reloaded either way.
        /// </summary>
        private void DeleteSelectedMachine()
        {
            // The machine is captured before confirming and before the background work, so a later
            // change of selection cannot change which machine is deleted.
            var machine = SelectedMachine.MachineExt.Machine;
            // If the user declines, nothing is deleted and nothing is reloaded.
            if (!MessageHelper.ConfirmUserRequest(Resource.DeleteMachine, Resource.DeleteMachine))
                return;

            ExecuteAsync(CancellationToken.None,
                () => Report(() => _machineService.DeleteMachine(machine)),
                (token, result) =>
                {
                    // A null result, OK or Success shows nothing; any other outcome goes to
                    // ShowWorkgroupResultError.
                    if (result != null && result.CollaborationOperationResult != CollaborationOperationResult.OK
                        && result.CollaborationOperationResult != CollaborationOperationResult.Success)
                        _machineActions.ShowWorkgroupResultError(result);
                    // The reload starts a new background run after the delete finishes, whether or
                    // not the delete succeeded.
                    LoadMachines();
                },
                Resource.DeletingMachine);
        }

        private void CopySelectedMachine()
        {
            var machine = SelectedMachine.MachineExt.Machine;
            ExecuteAsync(CancellationToken.None,
                () => Report(() => _machineService.CopyMachine(machine)),
                (token, copied) => LoadMachines(),
                Resource.CopyingMachine);
        }

        /// <summary>
        /// Keeps the failure in ExecuteAsyncException before it goes on to the background runner.
        /// </summary>
        private T Report<T>(Func<T> action)
        {
            try
            {
                // The property is cleared at the start of each run, so a success after a failure
                // resets it to null.
                ExecuteAsyncException = null;
                return action();
            }
            catch (Exception ex)
            {
                ExecuteAsyncException = ex;
                // `throw;` keeps the original exception and stack, so ExecuteAsync still sees the
                // failure.
                throw;
            }
        }
    }
}
