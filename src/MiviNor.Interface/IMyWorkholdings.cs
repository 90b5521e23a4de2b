namespace MiviNor.Interface
{
    /// <summary>
    /// State of the My Workholdings view.
    /// </summary>
    public interface IMyWorkholdings
    {
        /// <summary>
        /// Gets the selected id.
        /// </summary>
        /// <value>
        /// The selected id.
        /// </value>
        long SelectedId { get; }
    }
}
