namespace MiviNor.CommonMobile.Presenters.ProductView
{
    /// <summary>
    /// One material letter with an active flag and optional details.
    /// </summary>
    public class MaterialItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive { get; set; }
        /// <summary>
        /// Gets the supported items.
        /// </summary>
        /// <value>The supported items.</value>
        public string SupportedItems { get; }
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; }
        /// <summary>
        /// The letter
        /// </summary>
        public string Letter { get; set; }

        public MaterialItem(string letter, bool isActive, string supportedItems = null, string description = null)
        {
            IsActive = isActive;
            SupportedItems = supportedItems;
            Description = description;
            Letter = letter;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="string" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Case shows the active state. A null Letter throws.
            return IsActive ? Letter.ToUpper() : Letter.ToLower();
        }
    }
}
