/*
 * Wraps one machine as a non-root navigation page that has its own history. Its display text falls
 * back to a new-machine label while no machine is attached.
 */
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Common.ClientLocalizableResources;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.Data.NcMachine
{
    public class NcMachineExt : NavigationPointer, INcMachineExt
    {
        public override bool IsRootPage
        {
            get
            {
                return false;
            }
        }

        public INcMachine Machine { get; set; }

        /// <summary>
        /// Chaining to the parameterless constructor makes sure the navigation history exists
        /// before Machine is set.
        /// </summary>
        public NcMachineExt(INcMachine machine) : this()
        {
            Machine = machine;
        }

        public NcMachineExt()
        {
            CurrentNavigationHistory = new NavigationHistory(this);
        }

        /// <summary>
        /// Resets the pointer before pointing it at this page, so editing always starts from this
        /// page and not from an earlier position.
        /// </summary>
        public void StartEditing()
        {
            ResetPointer();
            SetPointerToSelf();
        }

        public override string ToString()
        {
            // A null Machine shows the new-machine resource text. Otherwise Machine.MachineInfo
            // must not be null, because its Name is read.
            return Machine == null ? Resource.NewMachine : Machine.MachineInfo.Name;
        }
    }
}
