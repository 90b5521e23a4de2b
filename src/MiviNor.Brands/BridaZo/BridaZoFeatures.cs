namespace MiviNor.Brands.BridaZo
{
    #region Using
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Brands.Remote;
    #endregion

    /// <summary>
    /// BridaZo turns off e-commerce, both quick searches and the grade column; all else comes from
    /// DefaultFeatures.
    /// </summary>
    public class BridaZoFeatures : DefaultFeatures
    {
        public override bool CanAccessECommerce => false;

        public override bool DisplayANSIQuickSearch => false;

        public override bool DisplayISOQuickSearch => false;

        /// <summary>
        /// Downloads are named from the publisher's file name.
        /// </summary>
        public override bool UsePublisherFileNameForDownloads => true;

        public override bool ShowGradeColumnInArtworkGrid => false;
    }
}
