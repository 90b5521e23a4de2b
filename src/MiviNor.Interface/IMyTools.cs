namespace MiviNor.Interface
{
    /// <summary>
    /// State of the My Tools view, giving the selected identifier and which view is shown.
    /// </summary>
    public interface IMyTools
    {
        /// <summary>
        /// Gets the selected id.
        /// </summary>
        /// <value>
        /// The selected id.
        /// </value>
        long SelectedId { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is tools view.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tools view; <c>false</c> if this instance is assembly view.
        /// </value>
        bool IsToolsView { get; }
    }
}
