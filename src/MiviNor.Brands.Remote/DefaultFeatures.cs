/*
 * Supplies the baseline brand catalog settings: feature on/off flags, a unit override, a sort
 * property id and localized column header texts. Every member is a virtual, fixed-value property
 * with no stored state, so a brand can derive from it and override only the values that differ.
 */
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Client.ServicesInterface.Branding;

namespace MiviNor.Brands.Remote
{
    public class DefaultFeatures : IBrandCatalogFeatures
    {
        /// <summary>
        /// Most flags here return false, so optional features stay off unless a brand turns them
        /// on; the ones returning true are defaults that a brand must override to switch off.
        /// </summary>
        public virtual bool AdjustCalloutTagProperties => false;
        public virtual bool AllowUnitToggle => false;
        public virtual bool CanCheckAvailability => false;
        public virtual bool CanAccessToolAdvisor => false;
        public virtual bool CanAccessCustomTool => false;
        public virtual bool CanAccessECommerce => false;
        public virtual bool CanReportAssemblyProblem => true;
        public virtual bool CanAccessFeatures => false;
        public virtual bool IsRssEnabled => true;
        public virtual bool CanShowSupportInfo => true;
        public virtual bool CanSwitchBrandInRelatedItemMode => true;
        public virtual bool CanShowNewTools => false;
        public virtual bool CanShowPreferredTools => false;
        public virtual bool CanUseInventorySystem => true;
        public virtual bool DisplayUndefinedItemGroups => false;
        public virtual bool DisplayAlternateWorkpiece => false;
        public virtual bool DisplayApplicationIconBorders => false;
        public virtual bool DisplayAdvancedWorkpieceOptions => false;
        public virtual bool DisplayModuleCalloutTooltips => false;
        public virtual Units UnitOverride => Units.Any;
        /// <summary>
        /// Expression-bodied properties run on every get, so each header reads the localizable
        /// Resource string at that moment rather than keeping a value from construction.
        /// </summary>
        public virtual string OrderNumberColumnHeader => Resource.OrderNumber;
        public virtual string CatalogNumberColumnHeader => Resource.CatalogNumber;
        public virtual string GradeColumnHeader => Resource.Grade;
        public virtual string DescriptionColumnHeader => Resource.Description;
        public virtual bool DisplayANSIQuickSearch => true;
        public virtual bool DisplayISOQuickSearch => true;
        public virtual bool CanAccessIndustrySolution => false;
        public virtual bool CanAccessAdapterAdvisor => false;
        public virtual bool SupportsDownloadingCadDrawing => true;
        public virtual bool ReplaceBreadcrumbOnFastForward => true;
        public virtual bool SupportsSelectedItemsView => false;
        public virtual bool IncludeUnitFieldInHeader => false;
        /// <summary>
        /// Like the column headers, the cart total heading is taken from Resource on each access,
        /// so one override point covers both the text and its localization.
        /// </summary>
        public virtual string CartTotalQuantityHeader => Resource.TotalQuantity;
        public virtual bool CanShowFiltersOnRootPage => false;
        public virtual bool ShouldShowHierarchicalNameInModulePage => false;
        public virtual string ArtworkGridSortPropId => string.Empty;
        public virtual bool AllowDefaultSortingInArtwork => true;
        public virtual bool ShowMajorMatGroupOnly => false;
        public virtual bool UsePublisherFileNameForDownloads => false;
        public virtual bool ShowGradeColumnInArtworkGrid => true;
        /// <summary>
        /// Brands that need any non-default behaviour override the member, typically alongside the
        /// others they change.
        /// </summary>
        public virtual bool CanHyperlinkCatalogNumber => false;
    }
}
