namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality that support searchable dropdowns.
    /// </summary>
    public interface IMachiningFeatureSearcheableMultiValuePropertyExt : IMachiningFeatureMultiValuePropertyExt
    {
        /// <summary>
        /// Gets or sets the display text value.
        /// </summary>
        /// <value>
        /// The display text value.
        /// </value>
        string DisplayTextValue { get; set; }

        /// <summary>
        /// Gets the text value.
        /// </summary>
        /// <value>
        /// The text value.
        /// </value>
        string TextValue { get; }

        /// <summary>
        /// Determines whether [is display text value valid].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is display text value valid]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDisplayTextValueValid();
    }
}
