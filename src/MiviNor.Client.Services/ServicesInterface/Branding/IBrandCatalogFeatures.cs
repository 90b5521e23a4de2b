/*
 * Read-only per-brand switches and labels that change how the catalog UI behaves. Boolean members
 * turn screens, search modes, columns and actions on or off. String members supply column headers
 * and a sort property id for the artwork grid. UnitOverride gives a fixed measurement unit for the
 * brand. Callers reach an instance through GetAvailableFeatures for a given brand.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.ServicesInterface.Branding
{
    public interface IBrandCatalogFeatures
    {
        bool AdjustCalloutTagProperties { get; }
        bool AllowDefaultSortingInArtwork { get; }
        bool AllowUnitToggle { get; }
        /// <summary>
        /// A property id kept as a string, not as a typed PropId.
        /// </summary>
        string ArtworkGridSortPropId { get; }
        bool CanAccessAdapterAdvisor { get; }
        bool CanAccessCustomTool { get; }
        bool CanAccessFeatures { get; }
        bool CanAccessIndustrySolution { get; }
        bool CanAccessToolAdvisor { get; }
        bool CanHyperlinkCatalogNumber { get; }
        bool CanReportAssemblyProblem { get; }
        bool CanShowFiltersOnRootPage { get; }
        bool CanShowNewTools { get; }
        bool CanShowPreferredTools { get; }
        bool CanShowSupportInfo { get; }
        bool CanSwitchBrandInRelatedItemMode { get; }
        bool CanUseInventorySystem { get; }
        string CartTotalQuantityHeader { get; }
        string CatalogNumberColumnHeader { get; }
        string DescriptionColumnHeader { get; }
        bool DisplayANSIQuickSearch { get; }
        bool DisplayAdvancedWorkpieceOptions { get; }
        bool DisplayAlternateWorkpiece { get; }
        bool DisplayApplicationIconBorders { get; }
        bool DisplayISOQuickSearch { get; }
        bool DisplayModuleCalloutTooltips { get; }
        bool DisplayUndefinedItemGroups { get; }
        string GradeColumnHeader { get; }
        bool IncludeUnitFieldInHeader { get; }
        bool IsRssEnabled { get; }
        string OrderNumberColumnHeader { get; }
        bool ReplaceBreadcrumbOnFastForward { get; }
        bool ShouldShowHierarchicalNameInModulePage { get; }
        bool ShowGradeColumnInArtworkGrid { get; }
        bool ShowMajorMatGroupOnly { get; }
        bool SupportsDownloadingCadDrawing { get; }
        bool SupportsSelectedItemsView { get; }
        /// <summary>
        /// Uses the Units enumeration, the same type the tool queries take for filter units.
        /// </summary>
        Units UnitOverride { get; }
        bool UsePublisherFileNameForDownloads { get; }
    }
}
