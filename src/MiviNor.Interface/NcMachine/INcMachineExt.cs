/*
 * Navigable wrapper around an INcMachine that can start editing it.
 */
using System.ComponentModel;

namespace MiviNor.Interface.NcMachine
{
    public interface INcMachineExt : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
    {
        INcMachine Machine { get; set; }
        void StartEditing();
    }
}
