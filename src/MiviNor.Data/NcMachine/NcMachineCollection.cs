/*
 * Acts as the root navigation page for machines. It tracks which machine wrapper is being edited
 * and raises change notification when that changes. StartEditing returns to the list with nothing
 * active, and StartEditingMachine sets the active machine and records it as a page in the
 * navigation history. The history is created in the constructor, so both methods depend on the
 * constructor having run.
 */
using System.Collections.Generic;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.Data.NcMachine
{
    public class NcMachineCollection : NavigationPointer, INcMachineCollection
    {
        public static string CurrentMachineName = "ActiveMachine";

        private readonly List<INcMachine> _machines;

        private INcMachineExt _activeMachine;

        public INcMachineExt ActiveMachine
        {
            get

            {
                return _activeMachine;
            }
            set

            {
                // Reference equality stops redundant notifications, so assigning the same wrapper
                // again raises no PropertyChanged.
                if (_activeMachine == value)
                    return;

                _activeMachine = value;
                RaisePropertyChanged("ActiveMachine");
            }
        }

        /// <summary>
        /// A null sequence gives an empty list, and any other sequence is copied, so later changes
        /// to the caller's sequence are not seen here.
        /// </summary>
        public NcMachineCollection(IEnumerable<INcMachine> machines)
        {

            if (machines != null)
                _machines = new List<INcMachine>(machines);
            else
                _machines = new List<INcMachine>();

            CurrentNavigationHistory = new NavigationHistory(this);
        }

        public override bool IsRootPage
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.Machines);
        }

        /// <summary>
        /// Clearing ActiveMachine comes first, so listeners are told that nothing is selected
        /// before the pointer moves back to this collection.
        /// </summary>
        public void StartEditing()
        {
            ActiveMachine = null;
            ResetPointer();
            Pointer = this;
        }

        /// <summary>
        /// ActiveMachine is set before the history page is added, so anything responding to the
        /// property change already sees the new machine.
        /// </summary>
        public void StartEditingMachine(INcMachineExt machineExt)
        {
            ActiveMachine = machineExt;

            SetPointerToSelf();
            CurrentNavigationHistory.AddHistoryPage(machineExt, false);
        }
    }
}
