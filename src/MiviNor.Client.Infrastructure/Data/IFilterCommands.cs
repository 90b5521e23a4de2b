/*
 * Exposes three commands a filter UI can bind to: remove, add or update, and clear filters.
 */
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IFilterCommands
    {
        ICommand RemoveFilterCommand { get; }
        ICommand AddOrUpdateFilterCommand { get; }
        ICommand ClearFiltersCommand { get; }
    }
}
