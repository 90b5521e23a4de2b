namespace MiviNor.Brands.Command
{
    using Remote;
    using Common.ClientLocalizableResources;

    /// <summary>
    /// Overrides only these four members; every other feature keeps its DefaultFeatures value.
    /// </summary>
    public class CommandFeatures : DefaultFeatures
    {
        #region Public Properties

        /// <summary>
        /// The order column header.
        /// </summary>
        public override string OrderNumberColumnHeader
        {
            get
            {
                return Resource.PartNumber;
            }
        }

        /// <summary>
        /// Determines which quick search ANSI fasteners appear in the view.
        /// </summary>
        public override bool DisplayANSIQuickSearch
        {
            get
            {
                // ANSI and ISO quick searches are both off, so neither appears for this brand.
                return false;
            }
        }

        /// <summary>
        /// Determines which quick search ISO fasteners appear in the view.
        /// </summary>
        public override bool DisplayISOQuickSearch
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the features grant access to ECommerce
        /// </summary>
        public override bool CanAccessECommerce
        {
            get
            {
                // This brand opts in to online shop access.
                return true;
            }
        }

        #endregion
    }
}
