using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.DataContractsInterface.QuickSearch;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;
using Brand = MiviNor.Enumerations.Enum.Brand;
using FilterMergeMode = MiviNor.Enumerations.Constants.FilterMergeMode;

namespace MiviNor.Client.ServicesInterface.ClientRemote
{
    /// <summary>
    /// Extends the tool product client with brand-aware and settings-aware lookups over the
    /// catalog. Several queries return items grouped as a dictionary from IRelatedItemsGroupKey to
    /// IToolItemGroup. These cover item searches, related items, and candidates for inserting or
    /// swapping assembly items. Other members resolve tree nodes, build parent chains, fetch filter
    /// values and counts, and read properties, documents, files and quick-search results. Many
    /// parameters are optional: settings default to null and filter units usually default to
    /// BothSystems. The FindProperties overload that takes an item defaults to OneSystem instead.
    /// </summary>
    public interface IToolProductServiceClientWrapper : IToolProductServiceClient
    {
        /// <summary>
        /// Turns per-group items information for a brand into tool item groups under the same keys.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> BuildRelateItemsMapsFromGroupToItemsMap(Brand brand, Dictionary<IRelatedItemsGroupKey, IItemsInformation> connectableItems);
        IList<string> FindDescription(IBrandedItem item, IApplicationSettings applicationSettings = null);
        /// <summary>
        /// With defaults, it searches manufacturer tools in both unit systems with no filter and no
        /// related item. useSecondaryRootNode switches the search to the brand's secondary root.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindItems(ItemBase item, Brand brand, IApplicationSettings applicationSettings = null, IGroupedFilters filter = null, ItemType itemType = ItemType.ManufacturerTool, Units selectedFilterUnit = Units.BothSystems, long? relatedToolItemId = null, short? relatedToolItemPort = null, AssemblyItemGroup? assemblyItemGroupOpt = null, ISourceInfo toolNodeSourceInfo = null, bool useSecondaryRootNode = false);
        /// <summary>
        /// isFindByParentId defaults to true. The assembly arguments (tool assembly id, source
        /// item, target group, side, port) narrow the properties to an assembly context when they
        /// are given.
        /// </summary>
        INodeCallOutChildrenProperties FindProperties(ItemBase item, Brand brand, IApplicationSettings applicationSettings, Units units, bool isFindByParentId = true, bool includeInActiveCstSupport = true, IGroupedFilters filters = null, Units selectedFilterUnit = Units.OneSystem, long? toolAssemblyId = null, long? fromToolItemId = null, AssemblyItemGroup toAssemblyItemGroup = AssemblyItemGroup.None, AssemblyToolItemSide assemblyToolItemSide = AssemblyToolItemSide.Invalid, short? msPort = null, long? optMsObjectId = null);
        /// <summary>
        /// This overload works on raw node and item ids and takes an optional QueryString filter
        /// instead of grouped filters.
        /// </summary>
        INodeCallOutChildrenProperties FindProperties(long parentNodeObjectId, long toolItemObjectId, Brand brand, IApplicationSettings applicationSettings, Units units, QueryString filter = null, bool includeInActiveCstSupport = true);
        /// <summary>
        /// By default, filters are merged and the query string is limited to see-throughs. An
        /// optional replacing assembly item id and port narrow the related items.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindRelatedItems(long toolItemId, Brand brand, IGroupedFilters filter, IApplicationSettings applicationSettings, ItemType itemType, FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters, bool limitQueryStringToSeeThroughs = true, AssemblyItemGroup? assemblyItemGroupOpt = null, long? replacingAssemblyToolItemIdOpt = null, Units selectedFilterUnit = Units.BothSystems, short? toolItemPort = null, ISourceInfo toolNodeSourceInfo = null);
        IToolProductReplacements FindToolReplacements(IReplacementItemSourceInfo replacementItemSourceInfo, IApplicationSettings applicationSettings);
        ClientToolProductTreeNode FindTreeNode(IToolsSourceInfo toolsSourceInfo);
        ClientToolProductTreeNode FindTreeNode(IBrandedItem item);
        ClientToolProductTreeNode FindTreeNodeByUniqueName(IToolsSourceInfo toolsSourceInfo);
        IList<IEntityIdNamePair> GetCharacteristics(IApplicationSettings applicationSettings, string applicationId);
        /// <summary>
        /// Finds items that can be placed between two existing assembly items, given by the ms and
        /// wps assembly tool item ids.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> GetConnectableItemsInformationForInserting(long msAssemblyToolItemId, long wpsAssemblyToolItemId, IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings, FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters, Units selectedFilterUnit = Units.BothSystems, AssemblyItemGroup? assemblyItemGroupOpt = null);
        /// <summary>
        /// Finds items that could replace the single given assembly tool item.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> GetConnectableItemsInformationForSwapping(long toBeSwappedToolItemId, IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings, FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters, Units selectedFilterUnit = Units.BothSystems, AssemblyItemGroup? assemblyItemGroupOpt = null);
        ICustomerPartNumbersForDisplayOnly GetCustomerPartNumbersForDisplayOnly(List<long> objectIds, IApplicationSettings applicationSettings = null);
        /// <summary>
        /// Returns the filter values and counts and can also report them through the optional
        /// onResult callback. ignoreCache defaults to false, so cached values may be used.
        /// </summary>
        IUnitsBasedFilters GetFilterValuesAndCounts(IApplicationSettings applicationSettings, IGroupedFilters lastFiltersUsed, Units selectedFilterUnit, long? nodeId, long? toolAssemblyId, long? fromToolItemId, AssemblyItemGroup assemblyItemGroup, AssemblyToolItemSide assemblyToolItemSide, short? msPort, IList<long> toolItems, IList<PropId> filterPropertyIds, bool ignoreCache = false, OnResult<IUnitsBasedFilters> onResult = null);
        /// <summary>
        /// The return type is IGroupedFilters while the callback receives
        /// IGroupedFiltersInformation. By default, filters are toggled from node properties and all
        /// values and counts are requested. The reset ids select a job or assembly item to start
        /// from.
        /// </summary>
        IGroupedFilters GetGroupedFiltersInformationExt(IApplicationSettings applicationSettings, IGroupedFilters lastFiltersUsed, Units selectedFilterUnit, long? toolAssemblyId, long? fromToolItemId, AssemblyItemGroup toAssemblyItemGroup, AssemblyToolItemSide assemblyToolItemSide, short? msPort, long? resetFromJobId, long? resetFromAssemblyToolItemId, long? nodeId, IList<long> toolItems, bool ignoreCache = false, bool toggleActiveBasedOnTheNodeProperties = true, bool requestAllFilterValuesAndCounts = true, bool isForCustomToolSearch = false, OnResult<IGroupedFiltersInformation> onResult = null);
        /// <summary>
        /// Returns a Stack, so the last parent pushed is the first popped. By default, a node is
        /// skipped when it is its parent's only child.
        /// </summary>
        Stack<IBrandedNodeId> GetParentHierarchyFlatList(IBrandedNodeId nodeId, bool skipIfTheOnlyChild = true);
        IList<long> GetParentNodeIdsForToolItem(long objectId, Brand brand, IApplicationSettings applicationSettings = null);
        IProductCategory GetProductCategory(long objectId, IApplicationSettings applicationSettings = null);
        ClientToolProductTreeNode GetRootNodeOfNodeId(Brand brand, long nodeId);
        /// <summary>
        /// Returns a plain id instead of a node; see useSecondaryRootNode on FindItems.
        /// </summary>
        long GetSecondaryRootNodeId(Brand brand);
        Dictionary<TechnicalDocType, string> GetTechnicalDocUrls(IBrandedItem item, IApplicationSettings applicationSettings = null);
        IObjectFilesInfo ListObjectFiles(long objectId, IApplicationSettings applicationSettings, Brand brand, bool getExpandedData = false);
        /// <summary>
        /// Takes no settings argument; the values are read for every given object id and property
        /// spec.
        /// </summary>
        IList<IObjectPropertyValue> ListValuesForObjects(IPropertySpecList properties, IList<IBrandedNodeId> objectIds);
        IQuickSearchResult QuickSearch(string searchString, IApplicationSettings applicationSettings);
    }
}
