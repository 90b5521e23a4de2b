using System.ComponentModel;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality for supporting selecting and deselecting behavior.
    /// </summary>
    public interface ISelectable : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this item is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        bool IsSelected { get; set; }
        #endregion Properties
    }
}
