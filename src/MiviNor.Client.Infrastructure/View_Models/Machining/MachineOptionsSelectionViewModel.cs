/*
 * Keeps a machine list headed by a None entry, together with a spindle selection that follows the
 * chosen machine. The constructor wires the add-machine command and hands the machines to
 * UpdateMachines. UpdateMachines rebuilds the list and restores both selections by id. Setting
 * SelectedMachine swaps Components for that machine's components and picks the first one.
 * UpdateMachines then replaces that pick with the requested component when one matches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data.NcMachine;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machining
{
    /// <summary>
    /// Choice of the machine and of its spindle a calculation is made for. The first entry,
    /// None, stands for no machine.
    /// </summary>
    public class MachineOptionsSelectionViewModel : NotifyObject
    {
        private readonly IImageCacheService _imageCacheService;
        private ObservableCollection<MachineViewModel> _machines;
        private MachineViewModel _selectedMachine;
        private IList<MachineComponentViewModel> _components = new List<MachineComponentViewModel>();
        private MachineComponentViewModel _selectedComponent;

        public MachineOptionsSelectionViewModel(IEnumerable<INcMachine> machines, IImageCacheService imageCacheService, Action addNewMachine,
            long machineId = 0L, long componentId = 0L)
        {
            _imageCacheService = imageCacheService;
            // The command can run only when an add-machine action was given, and its parameter is
            // ignored.
            AddNewMachineCommand = new SimpleCommand(p => addNewMachine?.Invoke(), p => addNewMachine != null);
            UpdateMachines(machines, machineId, componentId);
        }

        public ICommand AddNewMachineCommand { get; }

        public ObservableCollection<MachineViewModel> Machines => _machines;

        public MachineViewModel SelectedMachine
        {
            get { return _selectedMachine; }
            set
            {
                // Reassigning the same machine returns here, so the spindle the user chose is not
                // reset to the first one.
                if (_selectedMachine == value)
                {
                    return;
                }
                _selectedMachine = value;
                RaisePropertyChanged(nameof(SelectedMachine));
                // A null machine, or one whose Components is null, gives an empty list, so
                // Components is never null.
                _components = value?.Components ?? new List<MachineComponentViewModel>();
                RaisePropertyChanged(nameof(Components));
                // Every machine change picks the first component, or null when the machine has
                // none.
                SelectedComponent = _components.FirstOrDefault();
            }
        }

        public IList<MachineComponentViewModel> Components => _components;

        public MachineComponentViewModel SelectedComponent
        {
            get { return _selectedComponent; }
            set { SetProperty(ref _selectedComponent, value, nameof(SelectedComponent)); }
        }

        /// <summary>
        /// Gives 0 when nothing is selected or when the None entry is selected, since its
        /// MachineExt is null.
        /// </summary>
        public long SelectedMachineId => SelectedMachine?.MachineExt?.Machine?.Id ?? 0L;

        public long SelectedComponentId => MachineHelper.GetComponentId(SelectedComponent);

        /// <summary>
        /// Replaces the machines and selects the given machine and spindle, when present.
        /// </summary>
        public void UpdateMachines(IEnumerable<INcMachine> machines, long machineId, long componentId)
        {
            var list = new List<MachineViewModel> { new MachineViewModel(null, null) { Name = Resource.None } };
            // Null machines count as none, which leaves only the None entry.
            list.AddRange((machines ?? Enumerable.Empty<INcMachine>()).Select(p => new MachineViewModel(new NcMachineExt(p), _imageCacheService)));
            _machines = new ObservableCollection<MachineViewModel>(list);
            RaisePropertyChanged(nameof(Machines));
            // Clearing the field first keeps the setter's early return from skipping the rebuild
            // of Components.
            _selectedMachine = null;
            // When no machine has machineId, None is chosen; for example, the default 0 selects
            // None unless a machine has id 0. First cannot throw because None is always added.
            SelectedMachine = _machines.FirstOrDefault(p => p.MachineExt != null && p.MachineExt.Machine.Id == machineId) ?? _machines.First();
            // An unknown componentId keeps the first component, which the setter has already
            // picked.
            SelectedComponent = _components.FirstOrDefault(p => MachineHelper.GetComponentId(p) == componentId) ?? _components.FirstOrDefault();
        }
    }
}
