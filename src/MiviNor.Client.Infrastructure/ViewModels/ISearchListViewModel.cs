namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Marks a view model that lists catalog search results.
    /// </summary>
    public interface ISearchListViewModel
    {
    }
}
