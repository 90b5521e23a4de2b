/*
 * Navigable collection of machines that tracks an active machine and can start editing one.
 */
using System.ComponentModel;

namespace MiviNor.Interface.NcMachine
{
    public interface INcMachineCollection : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
    {
        void StartEditing();
        void StartEditingMachine(INcMachineExt machineExt);
        INcMachineExt ActiveMachine { get; set; }
    }
}
