/*
 * Combines the async view model contract, which carries a wait message, a busy flag and a running
 * task, with change notification, and adds a flag that tells whether the items source is empty.
 */
using System.ComponentModel;

namespace MiviNor.Interface
{
    public interface IViewModelWithSpreadsheet : MiviNor._Stubs.IAsyncEnabledViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        bool IsItemsSourceEmpty { get; }
    }
}
