/*
 * Exposes assembly view models as an ObservableCollection, so bound views are notified of
 * additions and removals.
 */
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using System.Collections.ObjectModel;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IAssemblage
    {
        ObservableCollection<AssemblyViewModel> AssembliesCollection { get; }
    }
}
