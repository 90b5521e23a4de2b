namespace MiviNor.Interface
{
    /// <summary>
    /// One selectable option of a machining feature enumeration property.
    /// </summary>
    public interface IMachiningFeatureEnumItem
    {
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        object Key { get;  }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        string Caption { get; }

        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <value>
        /// The display text.
        /// </value>
        string DisplayText { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        bool IsSelected { get; set; }

        /// <summary>
        /// Image identifier for the option, shown alongside the caption and display text.
        /// </summary>
        int ImageId { get; }
    }
}
