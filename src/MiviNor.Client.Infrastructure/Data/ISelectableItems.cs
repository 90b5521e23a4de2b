/*
 * Exposes the selected items of type T as an ObservableCollection, which raises change
 * notifications.
 */
using System.Collections.ObjectModel;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface ISelectableItems<T>
    {
        ObservableCollection<T> SelectedItems { get; }
    }
}
