/*
 * Sets the Ixrivik catalog switches: it enables industry solutions and most of the capabilities
 * Dalnovel enables, but leaves RSS, support info and the inventory system at their defaults. It
 * turns off brand switching in related-item mode and default sorting in artwork, and supplies a
 * localized cart quantity header.
 */
namespace MiviNor.Brands.Ixrivik
{
    #region Using
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Brands.Remote;
    #endregion

    /// <summary>
    /// Ixrivik switches; the rest of the members keep the values from DefaultFeatures.
    /// </summary>
    public class IxrivikFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties => true;
        
        public override bool CanCheckAvailability => true;

        public override bool CanAccessToolAdvisor => true;
        
        public override bool CanAccessCustomTool => true;

        public override bool CanAccessECommerce => true;
        
        public override bool CanAccessFeatures => true;

        public override bool CanShowNewTools => true;

        /// <summary>
        /// One of two switches set to false here; the other is AllowDefaultSortingInArtwork.
        /// </summary>
        public override bool CanSwitchBrandInRelatedItemMode => false;

        public override bool CanShowPreferredTools => true;

        public override bool DisplayUndefinedItemGroups => true;

        public override bool DisplayAlternateWorkpiece => true;

        /// <summary>
        /// Industry solutions are enabled here, unlike Dalnovel.
        /// </summary>
        public override bool CanAccessIndustrySolution => true;

        public override bool CanAccessAdapterAdvisor => true;

        public override bool SupportsDownloadingCadDrawing => true;

        /// <summary>
        /// The property is expression-bodied, so the localized resource is read on every access.
        /// </summary>
        public override string CartTotalQuantityHeader => Resource.CommonQuantity;
        
        public override bool AllowDefaultSortingInArtwork => false;

        public override bool DisplayAdvancedWorkpieceOptions => true;
    }
}
