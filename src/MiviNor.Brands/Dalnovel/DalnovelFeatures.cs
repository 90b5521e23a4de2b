/*
 * Turns on each catalog capability it overrides, including RSS, support info and the inventory
 * system, except default sorting in artwork, which it turns off. It also supplies a localized
 * header for the cart's total quantity.
 */
namespace MiviNor.Brands.Dalnovel
{
    #region Using
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Brands.Remote;
    #endregion

    /// <summary>
    /// Dalnovel catalog switches; any member not overridden here keeps the value from
    /// DefaultFeatures.
    /// </summary>
    public class DalnovelFeatures : DefaultFeatures
    {
        public override bool AdjustCalloutTagProperties => true;
        
        public override bool CanCheckAvailability => true;

        public override bool CanAccessToolAdvisor => true;

        public override bool CanAccessCustomTool => true;

        public override bool CanAccessECommerce => true;
        
        public override bool CanAccessFeatures => true;

        public override bool IsRssEnabled => true;

        public override bool CanShowSupportInfo => true;

        public override bool CanShowNewTools => true;

        public override bool CanShowPreferredTools => true;

        public override bool CanUseInventorySystem => true;

        public override bool DisplayUndefinedItemGroups => true;

        public override bool DisplayAlternateWorkpiece => true;

        public override bool CanAccessAdapterAdvisor => true;

        public override bool SupportsDownloadingCadDrawing => true;

        /// <summary>
        /// The property is expression-bodied, so the localized string is looked up each time the
        /// header is read rather than once at construction.
        /// </summary>
        public override string CartTotalQuantityHeader => Resource.CommonQuantity;
        
        /// <summary>
        /// The only switch in this class set to false.
        /// </summary>
        public override bool AllowDefaultSortingInArtwork => false;

        public override bool DisplayAdvancedWorkpieceOptions => true;
    }
}
