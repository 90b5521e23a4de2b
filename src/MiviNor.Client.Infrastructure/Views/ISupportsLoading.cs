namespace MiviNor.Client.Infrastructure.Views
{
    /// <summary>
    /// Defines whether a ContentControl (or UserControl) reports its loaded state.
    /// </summary>
    public interface ISupportsLoading
    {
        /// <summary>
        /// Indicates if the ContentControl is already loaded.
        /// </summary>
        bool IsLoaded { get; }
    }
}
