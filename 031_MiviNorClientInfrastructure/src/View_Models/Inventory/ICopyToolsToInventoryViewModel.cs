using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    /// <summary>
    /// Marker for the tool copy view model that targets stock inventories.
    /// </summary>
    public interface ICopyToolsToInventoryViewModel : ICopyToolsViewModel
    {
    }
}
