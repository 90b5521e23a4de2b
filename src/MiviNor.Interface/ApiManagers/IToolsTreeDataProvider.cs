/*
 * Declares the tool-tree data service, which covers filters, related and connectable item groups,
 * images and 3D models of assemblies, tool properties, quick search, and adding or replacing items
 * in an assembly. It extends IDataServiceProvider, so it can be requested through
 * IDataProvider.GetProvider as well as through the ToolsTreeDataProvider property. Image,
 * property, callout and image-name lookups take a single Brand on each call. ChangeBrands and
 * LoadBrandCatalogs take a whole list of brands.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.Provider;
using System;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Interface.ApiManagers
{
    public interface IToolsTreeDataProvider : IDataServiceProvider
    {
        /// <summary>
        /// The optional arguments default to ignoreCache false, isForCustomToolSearch false and
        /// jobId null, and toolAssemblyIdId is nullable as well.
        /// </summary>
        IGroupedFilters GetFilters(IToolsSourceInfo currentToolsSourceInfo, Units filterUnit,
            long? toolAssemblyIdId, bool ignoreCache = false, bool isForCustomToolSearch = false, long? jobId = null);

        /// <summary>
        /// Returns an untyped object, and includeInActiveCstSupport defaults to true here and in
        /// GetToolItemProperties.
        /// </summary>
        object GetCalloutProperties(long parentNodeObjectId, long toolItemObjectId, Brand brand,
            bool includeInActiveCstSupport = true);

        /// <summary>
        /// Besides the sequence of replacements, two out flags report whether connectable and
        /// non-connectable candidates exist, and C# requires every implementation to assign both
        /// before returning normally.
        /// </summary>
        IEnumerable<IToolsSourceInfo> FindToolReplacements(IReplacementItemSourceInfo replacementItemSourceInfo,
                                                           out bool hasConnectable, out bool hasNonConnectable);

        /// <summary>
        /// Filters are combined according to a FilterMergeMode with an optional item group.
        /// ExtractAllTreeRelatedGroups instead builds groups from workpiece-side and machine-side
        /// dictionaries that are already fetched and keyed by long.
        /// </summary>
        IList<IRelatedItemsGroup> FindAllTreeRelatedGroups(IToolItem baseItemNode, IGroupedFilters filters, long? replacingAssemblyToolItemIdOpt,
            FilterMergeMode filterMergeMode, AssemblyItemGroup? assemblyItemGroup);

        /// <summary>
        /// Only the two tool items and the filter are required. The defaults are Refine merging,
        /// metric filter units, no item group and no workshop filters.
        /// </summary>
        IList<IRelatedItemsGroup> GetConnectableItemsInformationForInserting(IToolItem msAssemblyToolItem,
            IToolItem wpsAssemblyToolItem, IGroupedFilters filter,
            FilterMergeMode filterMergeMode = FilterMergeMode.Refine, Units selectedFilterUnit = Units.Metric,
            AssemblyItemGroup? assemblyItemGroupOpt = null, List<IMyWorkshopFilterInfo> myWorkshopSelectedFilters = null);

        /// <summary>
        /// Looks up an image by name. ifModifiedSinceUtc is optional, and the image's last-modified
        /// time comes back through the out parameter, which must be assigned on every normal
        /// return.
        /// </summary>
        Stream GetImageStream(string imageName, Brand brand, out DateTime? lastModifiedUtc,
            DateTime? ifModifiedSinceUtc = null);

        /// <summary>
        /// This overload is keyed by an int image id and adds a useRuleArea switch, with the same
        /// out and if-modified-since parameters.
        /// </summary>
        Stream GetImageStream(int imageId, Brand brand, bool useRuleArea, out DateTime? lastModifiedUtc,
            DateTime? ifModifiedSinceUtc = null);

        /// <summary>
        /// complexity is nullable here, while GetAssemblyModel requires a ModelComplexity value.
        /// </summary>
        IToolAssemblyModelFileInfo GetAssemblyModelFilename(IToolAssembly assembly, ModelComplexity? complexity,
            bool supportsSelectedItemsView);

        string GetAssemblyModelPath(IToolAssembly assembly);
        void GetAssemblyModel(IToolAssembly assembly, string fileName, ModelComplexity modelComplexity,
            bool supportsSelectedItemsView);

        IToolItem GetToolAssemblyToolTree(IToolAssembly toolAssembly);
        IList<string> GetDescription(IToolsSourceInfo toolsSourceInfo);
        Dictionary<TechnicalDocType, string> GetTechnicalDocUrls(IToolsSourceInfo toolsSourceInfo);

        void ChangeBrands(IList<Brand> brands);
        IList<IRelatedItemsGroup> GetRelatedGroups(IToolItem assemblyToolItem, AssemblyToolItemSide side, IGroupedFilters filters, bool limitQueryStringToSeeThroughs,
            AssemblyItemGroup? assemblyItemGroupOpt, long? replacingAssemblyToolItemIdOpt, FilterMergeMode filterMergeMode);

        object GetToolItemProperties(Units unit, Brand brand, ITreeItemsLeafSourceInfo searchTreeLeafData, IGroupedFilters filters, 
            Units selectedFilterUnit, long? toolAssemblyId = null, bool includeInActiveCstSupport = true);

        /// <summary>
        /// Object ids are passed as IBrandedNodeId pairs, so one call can carry ids from several
        /// brands.
        /// </summary>
        IList<IObjectPropertyValue> ListValuesForObjects(IPropertySpecList properties, IList<Interface.ProductTree.IBrandedNodeId> objectIds);

        IProductCategory GetProductCategory(long objectId);

        IQuickSearchSourceInfo QuickSearch(string searchString);

        /// <summary>
        /// Unlike GetFilters, toolAssemblyId is not nullable here and a previous IFilterBase is
        /// passed in. ignoreCache defaults to false.
        /// </summary>
        IList<MiviNor.DataContractsInterface.Filters.IUnitsBasedFilter> GetFilterValuesAndCounts(IFilterBase previousFilter, IToolsSourceInfo toolsSourceInfo,
            long toolAssemblyId, bool ignoreCache = false);

        IToolItem GetToolItemFromToolItemTree(IToolAssembly toolAssembly, IToolItemTree toolItemTree);

        IToolAssemblyInfo GetToolAssemblyInfo(IToolAssembly toolAssembly);
        Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo(IToolAssembly toolAssembly, Units unit);

        bool AssemblyHasOpenWorkpieceSidePorts(long assemblyId);

        /// <summary>
        /// artwork defaults to false, and IRelatedItemsGroup likewise carries both an ImageName and
        /// an ArtworkImageName.
        /// </summary>
        string FindImageName(long objectId, Brand brand, bool artwork = false);
        void LoadBrandCatalogs(IList<Brand> brands, bool waitUntilAllBrandsLoaded = false);
        IList<IRelatedItemsGroup> ExtractAllTreeRelatedGroups(IToolItem baseItemNode, 
            Dictionary<long, IConnectableItemsGroupInformation> workpieceItemsGroups, 
            Dictionary<long, IConnectableItemsGroupInformation> machineItemsGroups);

        /// <summary>
        /// Pairs with GetToolItemExtensionLengthDelta, and both take a Units value along with the
        /// decimal delta.
        /// </summary>
        void SetToolItemExtensionLengthDelta(IToolItemInfo toolItemInfo, decimal extension, Units unit);
        decimal GetToolItemExtensionLengthDelta(IToolItemInfo toolItemInfo, Units unit);

        /// <summary>
        /// This call and ReplaceAdditionalItemToAssembly both return a long. The replace call names
        /// the item to swap out by objectIdOld and its successor by objectIdNew.
        /// </summary>
        long AddAdditionalItemToAssembly(IToolAssembly toolAssembly, IFreeFormToolItemInfo freeFormToolItemInfo);

        long ReplaceAdditionalItemToAssembly(IToolAssembly toolAssembly, long objectIdOld, long objectIdNew);

        /// <summary>
        /// Takes no timeout and reports its outcome as a bool.
        /// </summary>
        bool WaitForPropertyCache();

        /// <summary>
        /// Both filters are optional: objectIdsPerBrand defaults to null and ownedByCurrentUserOnly
        /// to false.
        /// </summary>
        DataContractsInterface.ToolLibrary.IToolLibraryItemsInfo GetToolLibraryItemsForCurrentUser(
            Dictionary<Brand, List<long>> objectIdsPerBrand = null, bool ownedByCurrentUserOnly = false);
    }
}
