using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.View_Models.IndustrySolution
{
    /// <summary>
    /// Marks an industry solution page as a search list, so a brand change restarts the industry
    /// solution search while it is shown.
    /// </summary>
    public interface IIndustrySolutionSearchListViewModel : ISearchListViewModel
    {
    }
}
