/*
 * Adds login checks, default settings and client-side caching on top of the inherited tool product
 * service calls, so that callers can browse a per-brand product tree, list connectable or
 * replacement tools, and read filters, properties, images and spare parts. Tree lookups run
 * against the in-memory product trees held by the client state. Child counts, child tool ids and
 * callout tables are cached on the tree nodes under a ClientCacheID built from the query string,
 * query context and brand. Service results are reshaped into dictionaries of ToolItemGroup keyed
 * by group, brand and port. Most public methods need the client state to be logged in first and
 * throw ClientException otherwise.
 */
using System.Globalization;
using System.IO;

namespace MiviNor.Client.Services.RemoteWrapper
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Common.Core;
    using Common.Core.ThreadSafeCollections;
    using Common.DrateDex;
    using Common.DrateDex.Property;
    using DataContracts;
    using DataContracts.Filters;
    using Enumerations.Constants;
    using Enumerations.Pub;
    using Enumerations.ReportMcud;
    using Enumerations.User;
    using Remote;
    using Serializable.Api;
    using Serializable.Types;
    using ServicesInterface.ClientRemote;
    using ServicesInterface.Remote;
    using ServicesInterface.Types;
    using Services.Proxy;
    using Services.Tasks;
    using Services.Types;
    using Services.Utility;
    using ServicesInterface.Settings;
    using Types;
    using Utility;
    using FilterMergeMode = Enumerations.Constants.FilterMergeMode;
    using Brand = Enumerations.Enum.Brand;
    using ToolItemInfo = MiviNor.Data.ToolItemInfo;
    using DataContractsInterface;
    using DataContractsInterface.Filters;
    using DataContractsInterface.QuickSearch;
    using Interface;
    using Interface.ApplicationData;
    using Interface.ProductTree;
    using MiviNor.Data;
    using MiviNor.Data.ProductTree;

    /// <summary>
    /// Inherits the raw service calls from ToolProductServiceClient and adds the state checks,
    /// settings fallbacks and result shaping that the interface exposes; several public overloads
    /// forward to inherited overloads that take the settings as their first argument.
    /// </summary>
    public class ToolProductServiceClientWrapper : ToolProductServiceClient, IToolProductServiceClientWrapper
    {

        #region Fields

        #region Private Fields

        /// <summary>
        /// Brand value compared in CreateToolItemGroupFromMap: for this brand, group names always
        /// use the extended node name when one exists, even for the "Tool Item" group.
        /// </summary>
        const Brand ExtendedNodeNameBrand = (Brand)43;

        /// <summary>
        /// Client state assigned once in the constructor; it supplies the login flag, the default
        /// ApplicationSettings, the per-brand product trees, the brand catalog node dictionaries
        /// and the logger.
        /// </summary>
        IToolSelectionClient _clientState;

        #endregion

        #endregion

        #region Properties

        #region Private Properties

        /// <summary>
        /// False when no client state was given or the client is not logged in; the public methods
        /// that check it throw ClientException before touching any tree or service.
        /// </summary>
        bool StateIsValid => _clientState != null && _clientState.LoggedIn;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The base client receives the MiviNor client, whose sub-clients (job, file, tool product
        /// service, property cache) are reached through _miviNorClient further down.
        /// </summary>
        public ToolProductServiceClientWrapper(IToolSelectionClient clientState, IMiviNorClient miviNorClient)
            : base(miviNorClient)
        {
            // No null check here; a null state makes StateIsValid false, so the guarded methods
            // throw ClientException instead of failing on a null reference.
            _clientState = clientState;
        }

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Shared body of FindItems: resolves the brand and the start item, then sends manufacturer
        /// tools to the tree walk in FindNormalItems and both connectable kinds to
        /// FindRelatedItems; any other item type yields null.
        /// </summary>
        Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindItemsHelper(ItemBase item, Brand brand,
            IApplicationSettings applicationSettings, IGroupedFilters filter, ItemType itemType,
            Units selectedFilterUnit, long? relatedToolItemId, short? relatedToolItemPort,
            AssemblyItemGroup? assemblyItemGroupOpt, ISourceInfo toolNodeSourceInfo, bool useSecondaryRootNode = false)
        {
            // Brand.None means "use the brand currently selected in the settings", so
            // applicationSettings must not be null when no brand is given.
            if (brand == Brand.None)
                brand = applicationSettings.CurrentBrand;

            // Returns null, not an empty dictionary, when no product tree is loaded for the brand;
            // callers must handle both.
            if (_clientState.GetClientToolProductTree(brand) == null)
                return null;

            //default to the root node for the brand.
            if (item == null)
                item = new ItemCategory(null,
                    useSecondaryRootNode
                        ? _clientState.GetClientToolProductTree(brand).SecondaryRootNodeId
                        : _clientState.GetClientToolProductTree(brand).RootNodeId);

            // After the root defaulting above, an ID of 0 can only come from the caller; it is
            // rejected only for manufacturer tools, since connectable lookups use
            // relatedToolItemId instead of the item.
            if (itemType == ItemType.ManufacturerTool && item.ID == 0)
                throw new ClientException("Item ID was 0 for Find Items!!!");

            // For the connectable cases the item is not used at all; a missing relatedToolItemId
            // becomes 0 through GetValueOrDefault and is sent as is.
            switch (itemType)
            {
                case ItemType.ManufacturerTool:
                    return FindNormalItems(item, brand, filter, applicationSettings, selectedFilterUnit);
                case ItemType.MachineConnectableTool:
                case ItemType.WorkpieceConnectableTool:
                    return FindRelatedItems(relatedToolItemId.GetValueOrDefault(), brand, filter, applicationSettings,
                        itemType: itemType, limitQueryStringToSeeThroughs: true,
                        filterMergeMode: FilterMergeMode.MergedFilters,
                        assemblyItemGroupOpt: assemblyItemGroupOpt, selectedFilterUnit: selectedFilterUnit,
                        toolItemPort: relatedToolItemPort, toolNodeSourceInfo: toolNodeSourceInfo);
                default:
                    return null;
            }
        }

        #endregion

        #region Public Methods

        public IList<IEntityIdNamePair> GetCharacteristics(IApplicationSettings applicationSettings, string applicationId)
        {
            // The Initialize message is shared by every guarded method in this class.
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            // The inherited call's result is copied into a list and wrapped read-only, so callers
            // cannot change it.
            return ListAbstractPropertiesForApplications(applicationSettings, applicationId: applicationId).ToList().AsReadOnly();
        }

        /// <summary>
        /// Builds a replacement query limited to the brand of the item being replaced, with the
        /// source's filters converted for both unit systems and the filter cache bypassed; no login
        /// check or settings fallback happens here, so applicationSettings is required.
        /// </summary>
        public IToolProductReplacements FindToolReplacements(IReplacementItemSourceInfo replacementItemSourceInfo, IApplicationSettings applicationSettings)
        {
            // The copied query context keeps only the replacing item's brand, whatever brands the
            // current context lists.
            var qc = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>() { replacementItemSourceInfo.ReplacingAssemblyToolItemId.Brand });
            var getReplacementItemsContext = new GetReplacementItemsContext(qc, replacementItemSourceInfo.AssemblyToolItemId,
                new ClientFilterContext()
                {
                    GroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(replacementItemSourceInfo.Filters, Units.BothSystems),
                    IgnoreCache = true
                },
                replacementItemSourceInfo.FilterMergeMode,
            replacementItemSourceInfo.ReplacingAssemblyToolItemId,
                replacementItemSourceInfo.AssemblyItemGroup, limitQueryStringToSeeThroughs: true,
                assemblyToolItemPort: replacementItemSourceInfo.AssemblyToolItemPort);
            // Goes through the MiviNor client's own tool product service client rather than an
            // inherited overload.
            return _miviNorClient.ToolProductServiceClient.FindToolReplacements(getReplacementItemsContext);
        }

        /// <summary>
        /// Fetches tools that connect to toolItemId on the machine side or, for
        /// WorkpieceConnectableTool, the workpiece side, then turns the groups into ToolItemGroup
        /// maps. When the source info names a specific group, only groups of that brand are
        /// returned and the matching group's sub items are pushed back into the source info as its
        /// tool list.
        /// </summary>
        public Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindRelatedItems(long toolItemId, Brand brand, IGroupedFilters filter,
            IApplicationSettings applicationSettings, ItemType itemType, FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters,
            bool limitQueryStringToSeeThroughs = true, AssemblyItemGroup? assemblyItemGroupOpt = null,
            long? replacingAssemblyToolItemIdOpt = null, Units selectedFilterUnit = Units.BothSystems, short? toolItemPort = null,
            ISourceInfo toolNodeSourceInfo = null)
        {
            Dictionary<IRelatedItemsGroupKey, IToolItemGroup> retVal = new Dictionary<IRelatedItemsGroupKey, IToolItemGroup>();

            // The query context is narrowed to the single requested brand and to the unit system
            // chosen for the filters.
            var qc = new QueryContext(applicationSettings.CurrentQueryContext,
                new ListThreadSafe<Brand>() { brand }, units: selectedFilterUnit);

            IConnectableItemsGroupInformation result;
            // The filter cache is bypassed; a null filter becomes an empty quick search string,
            // and the context always limits the query string to see-throughs whatever the
            // parameter says.
            var getConnectableItemsContext = new GetConnectableItemsContext(qc, toolItemId,
                new ClientFilterContext()
                {
                    GroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(filter, selectedFilterUnit),
                    IgnoreCache = true,
                    QuickSearchString = filter == null ? "" : filter.QuickSearchString
                },
                filterMergeMode,
                assemblyToolItemPort: toolItemPort, replacingAssemblyToolItemIdOpt: replacingAssemblyToolItemIdOpt,
                assemblyItemGroupOpt: assemblyItemGroupOpt,
                limitQueryStringToSeeThroughs: true);

            // Only sources that are IItemsSourceInfo receive ranking data and tool lists; any
            // other source, or null, leaves this as null and skips both updates.
            var nodeSourceInfo = toolNodeSourceInfo as IItemsSourceInfo;

            switch (itemType)
            {
                // Workpiece-side results also carry insert ranking support, which is copied into
                // the source info below.
                case ItemType.WorkpieceConnectableTool:
                    result = GetWorkpieceConnectableItemsInformationExt(getConnectableItemsContext);
                    if (nodeSourceInfo != null)
                    {
                        nodeSourceInfo.IsRankingSupported = result.SupportInsertRanking;
                        nodeSourceInfo.MandatoryFiltersToSupportRanking = result.MandatoryFiltersToSupportRanking;
                        // Collects the object ids of every item in every group whose GroupId
                        // equals the Insert group, removing duplicates, e.g. inserts 5, 7 in one
                        // port group and 7 in another give [5, 7].
                        nodeSourceInfo.InsertObjectIds =
                            result.ConnectableItems.Where(kvp => kvp.Key.GroupId == (int)AssemblyItemGroup.Insert)
                                .Select(kvp => kvp.Value)
                                .SelectMany(info => info.Items)
                                .Select(itm => itm.ObjectId).Distinct().ToList();
                    }

                    break;

                default:
                    // Both MachineConnectableTool and any other type take the machine-side call.
                    result = GetMachineConnectableItemsInformationExt(getConnectableItemsContext);
                    break;
            }

            // The dictionary created at the top is replaced here by the fully built map.
            retVal = BuildRelateItemsMapsFromGroupToItemsMap(brand, result.ConnectableItems);

            //Get Tool specific items data to be propagated information on the selected insert or other sub-selection.
            Dictionary<IRelatedItemsGroupKey, IToolItemGroup> nodeTools = new Dictionary<IRelatedItemsGroupKey, IToolItemGroup>();
            // With a target group on the source info, the method returns only the groups of that
            // brand and never reaches the full map below.
            if (nodeSourceInfo?.RelatedItemsGroupInfo != null)
            {
                foreach (
                    var toolItemGroup in
                        retVal.Where(toolItemGroup => toolItemGroup.Key.Brand == nodeSourceInfo.RelatedItemsGroupInfo.Brand))
                {
                    nodeTools.Add(toolItemGroup.Key, toolItemGroup.Value);

                    // Side stamped on each pushed tool item: machine side for machine-connectable
                    // lookups, workpiece side otherwise.
                    var toolItemSide = itemType == ItemType.MachineConnectableTool
                        ? AssemblyToolItemSide.MsSide
                        : AssemblyToolItemSide.WpsSide;

                    // A group matches only when its id, brand and port all equal the target; only
                    // that group's items are pushed, but every group of the same brand is still
                    // returned.
                    if ((int)nodeSourceInfo.RelatedItemsGroupInfo.ItemGroup == toolItemGroup.Key.GroupId &&
                        nodeSourceInfo.RelatedItemsGroupInfo.Brand == toolItemGroup.Key.Brand &&
                        nodeSourceInfo.RelatedItemsGroupInfo.PortNumber == toolItemGroup.Key.PortNumber)
                    {
                        // Each sub item becomes a ToolItemInfo under its group node, with
                        // quantity 1 and port 0.
                        var t = toolItemGroup.Value.Tools.OfType<ItemGroup>().SelectMany(tool => tool.SubItems.Select(subitem =>
                            new ToolItemInfo(subitem.ID, tool.ID, toolItemSide, null, null, brand: Brand.None)));
                        // The generated ToolItemInfo objects are cast to IToolItemInfoExtended;
                        // sub items that are not ItemGroup tools were filtered out by OfType
                        // above.
                        nodeSourceInfo.UpdateToolItemList(t.Cast<IToolItemInfoExtended>().ToList());
                    }
                }

                // May be empty when no group has the target brand.
                return nodeTools;
            }


            return retVal;
        }

        /// <summary>
        /// Converts raw group-to-items data into ToolItemGroup values, keeping each group's
        /// best-fit object ids; a null input yields an empty dictionary.
        /// </summary>
        public Dictionary<IRelatedItemsGroupKey, IToolItemGroup> BuildRelateItemsMapsFromGroupToItemsMap(Brand brand,
            Dictionary<IRelatedItemsGroupKey, IItemsInformation> connectableItems)
        {
            Dictionary<IRelatedItemsGroupKey, IToolItemGroup> retVal = new Dictionary<IRelatedItemsGroupKey, IToolItemGroup>();

            if (connectableItems != null)
            {
                foreach (KeyValuePair<IRelatedItemsGroupKey, IItemsInformation> kvp in connectableItems)
                {
                    // The brand given to this method is not used for grouping; each group's own
                    // brand from its key picks the product tree used for naming.
                    ToolItemGroup ig = CreateToolItemGroupFromMap(kvp.Key.Brand, kvp);
                    // Null-conditional because a group's items information may be null; this line
                    // then stores null, while CreateToolItemGroupFromMap reads Value.Items without
                    // a guard.
                    ig.BestFitObjectIds = kvp.Value?.BestFitObjectIds;
                    // A fresh key is built from the group's Id, Name and SubId, which were copied
                    // from the incoming key, so the values match the source key.
                    retVal.Add(new RelatedItemsGroupKey()
                    {
                        Brand = kvp.Key.Brand,
                        GroupId = ig.Id,
                        GroupDescription = ig.Name,
                        PortNumber = ig.SubId
                    }, ig);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same map shaping as FindRelatedItems, but the connectable items come from the job
        /// service for replacing an existing tool item; no login check happens here.
        /// </summary>
        public Dictionary<IRelatedItemsGroupKey, IToolItemGroup> GetConnectableItemsInformationForSwapping(long toBeSwappedToolItemId,
            IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings,
            FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters, Units selectedFilterUnit = Units.BothSystems,
            AssemblyItemGroup? assemblyItemGroupOpt = null)
        {
            IConnectableItemsGroupInformation result = _miviNorClient.JobServiceClient.GetConnectableItemsInformationForSwapping(
                toBeSwappedToolItemId, filter, brand, applicationSettings, filterMergeMode, selectedFilterUnit, assemblyItemGroupOpt);
            return BuildRelateItemsMapsFromGroupToItemsMap(brand, result.ConnectableItems);
        }

        /// <summary>
        /// Gets candidates for insertion between a machine-side and a workpiece-side assembly tool
        /// item via the job service; the two trailing nulls are left for the job client to
        /// interpret.
        /// </summary>
        public Dictionary<IRelatedItemsGroupKey, IToolItemGroup> GetConnectableItemsInformationForInserting(long msAssemblyToolItemId,
            long wpsAssemblyToolItemId, IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings,
            FilterMergeMode filterMergeMode = FilterMergeMode.MergedFilters, Units selectedFilterUnit = Units.BothSystems,
            AssemblyItemGroup? assemblyItemGroupOpt = null)
        {
            IConnectableItemsGroupInformation result = _miviNorClient.JobServiceClient.GetConnectableItemsInformationForInserting(
                msAssemblyToolItemId, wpsAssemblyToolItemId, filter, brand, applicationSettings, filterMergeMode, selectedFilterUnit,
                assemblyItemGroupOpt, null, null);
            return BuildRelateItemsMapsFromGroupToItemsMap(brand, result.ConnectableItems);
        }

        /// <summary>
        ///     The FindItems can be used to display items in the product tree.
        /// </summary>
        /// <param name="item">The item</param>
        /// <param name="brand">The brand</param>
        /// <param name="applicationSettings">The client settings</param>
        /// <param name="filter">The string to filter on</param>
        /// <param name="itemType">The group for the item</param>
        /// <param name="selectedFilterUnit">The desired unit to return in.</param>
        /// <param name="relatedToolItemId">The related tool item ID</param>
        /// <param name="relatedToolItemPort">the related tool item port number</param>
        /// <returns>Dictionary of tool item groups by group key</returns>
        public Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindItems(ItemBase item, Brand brand, IApplicationSettings applicationSettings = null, IGroupedFilters filter = null, ItemType itemType = ItemType.ManufacturerTool, Units selectedFilterUnit = Units.BothSystems, long? relatedToolItemId = null, short? relatedToolItemPort = null, AssemblyItemGroup? assemblyItemGroupOpt = null, ISourceInfo toolNodeSourceInfo = null, bool useSecondaryRootNode = false)
        {
            // Only this entry point checks the login state; FindItemsHelper relies on it.
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            return FindItemsHelper(item, brand, applicationSettings, filter, itemType, selectedFilterUnit,
                relatedToolItemId, relatedToolItemPort, assemblyItemGroupOpt, toolNodeSourceInfo, useSecondaryRootNode);
        }

        /// <summary>
        /// Counts tool items below the node's children for the filter; a null filter becomes the
        /// all-items query, and a null service result becomes an empty read-only list, so callers
        /// never receive null.
        /// </summary>
        public IList<IToolProductTreeNodeCount> GetChildCount(IObjectID nodeId, QueryString filter, IApplicationSettings applicationSettings)
        {
            if (filter == null)
                filter = new QueryString(QueryString.AllString);

            return ListTreeNodeCounts(applicationSettings, nodeId, filter, true) ?? new List<IToolProductTreeNodeCount>().AsReadOnly();
        }

        public IQuickSearchResult QuickSearch(string searchString, IApplicationSettings applicationSettings)
        {
            // Null, empty or whitespace searches return null without calling the service.
            if (string.IsNullOrWhiteSpace(searchString))
                return null;
            // Resolves to the inherited overload that takes settings first, not to this method.
            return QuickSearch(applicationSettings, searchString
                 );
        }

        /// <summary>
        /// Guarded wrapper: checks login, falls back to the client's current settings when none are
        /// given, then calls the inherited overload.
        /// </summary>
        public IProductCategory GetProductCategory(long objectId, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            return GetProductCategory(applicationSettings, objectId
                );
        }

        /// <summary>
        /// Always uses the client's current settings; there is no settings parameter to override
        /// them.
        /// </summary>
        public IList<IObjectPropertyValue> ListValuesForObjects(IPropertySpecList properties, IList<IBrandedNodeId> objectIds)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            return ListValuesForObjects(_clientState.ApplicationSettings, properties, objectIds
               );
        }

        /// <summary>
        /// Guarded wrapper over the inherited file listing; getExpandedData is passed through
        /// unchanged.
        /// </summary>
        public IObjectFilesInfo ListObjectFiles(long objectId,
            IApplicationSettings applicationSettings, Brand brand, bool getExpandedData = false)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            return ListObjectFiles(applicationSettings, objectId, brand, getExpandedData
                );
        }

        /// <summary>
        /// Requests grouped filter information for a node, an assembly connection or a list of tool
        /// items, and returns it wrapped as GroupedFilters in the selected unit system with the
        /// last quick search string kept.
        /// </summary>
        public IGroupedFilters GetGroupedFiltersInformationExt(IApplicationSettings applicationSettings,
            IGroupedFilters lastFiltersUsed, Units selectedFilterUnit, long? toolAssemblyId, long? fromToolItemId,
            AssemblyItemGroup toAssemblyItemGroup,
            AssemblyToolItemSide assemblyToolItemSide, short? msPort,
            long? resetFromJobId, long? resetFromAssemblyToolItemId,
            long? nodeId,
            IList<long> toolItems, bool ignoreCache = false, bool toggleActiveBasedOnTheNodeProperties = true,
            bool requestAllFilterValuesAndCounts = true, bool isForCustomToolSearch = false, OnResult<IGroupedFiltersInformation> onResult = null)
        {
            // The previous filter states are converted for both unit systems whatever unit was
            // selected.
            ClientFilterGroupStates fgs = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, Units.BothSystems);

            // A new query context keeps the current brands, language and staging flag but swaps in
            // the selected unit system.
            var qc = new QueryContext(applicationSettings.CurrentQueryContext.Brands,
                applicationSettings.CurrentQueryContext.LanguageId,
                selectedFilterUnit, applicationSettings.CurrentQueryContext.UseStagingDatabase);
            // Assembly context is sent only when an assembly id and a from-item id are both given
            // and the side is valid; otherwise the request is not tied to an assembly connection.
            AssemblyConnectionContext assemblyConnectionContext =
                (!toolAssemblyId.HasValue || !fromToolItemId.HasValue || assemblyToolItemSide == AssemblyToolItemSide.Invalid) ? null :
                new AssemblyConnectionContext
                {
                    AssemblyId = toolAssemblyId.Value,
                    FromToolItemId = fromToolItemId.Value,
                    AssemblyToolItemSide = assemblyToolItemSide,
                    ToAssemblyItemGroup = toAssemblyItemGroup,
                    MsPort = msPort
                };
            // The custom tools filter flag is set through the initializer because it is not a
            // constructor argument.
            var param = new GetGroupedFiltersInformationContext(qc, nodeId,
                toolItems, assemblyConnectionContext,
                resetFromAssemblyToolItemId, fgs, ignoreCache,
                toggleActiveBasedOnTheNodeProperties, requestAllFilterValuesAndCounts, lastFiltersUsed.QuickSearchString,
                resetFromJobId
                )
            { SetCustomToolsFilter = isForCustomToolSearch };
            // Only the filter groups of the result are kept; the onResult callback, if any, is
            // handed to the inherited call.
            return new GroupedFilters(GetGroupedFiltersInformationExt(param, onResult).FilterGroups, selectedFilterUnit) { QuickSearchString = lastFiltersUsed?.QuickSearchString };
        }

        /// <summary>
        /// Asks the service for range values and tool counts for selected filter properties only,
        /// under the same query and assembly context rules as GetGroupedFiltersInformationExt.
        /// </summary>
        public IUnitsBasedFilters GetFilterValuesAndCounts(IApplicationSettings applicationSettings,
            IGroupedFilters lastFiltersUsed, Units selectedFilterUnit,
            long? nodeId, long? toolAssemblyId, long? fromToolItemId, AssemblyItemGroup assemblyItemGroup,
            AssemblyToolItemSide assemblyToolItemSide, short? msPort,
            IList<long> toolItems, IList<PropId> filterPropertyIds,
            bool ignoreCache = false, OnResult<IUnitsBasedFilters> onResult = null)
        {
            ClientFilterGroupStates fgs = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, Units.BothSystems);
            // Each requested property must appear as exactly one filter state across all groups;
            // Single throws InvalidOperationException when it is missing or repeated.
            filterPropertyIds.ToList().ForEach(currentFilterPropertyId =>
            {
                // This flag marks which filters the service should return ranges and counts for.
                fgs.GroupStates.SelectMany(gs => gs.FilterStates)
                .Single(fs => fs.FilterPropertyId == currentFilterPropertyId).RequestRangeValuesAndToolsCounts = true;

            });

            var qc = new QueryContext(applicationSettings.CurrentQueryContext.Brands,
                applicationSettings.CurrentQueryContext.LanguageId,
                selectedFilterUnit, applicationSettings.CurrentQueryContext.UseStagingDatabase);
            // Built under the same three conditions as in GetGroupedFiltersInformationExt.
            AssemblyConnectionContext assemblyConnectionContext =
                (!toolAssemblyId.HasValue || !fromToolItemId.HasValue || assemblyToolItemSide == AssemblyToolItemSide.Invalid) ? null :
                new AssemblyConnectionContext
                {
                    AssemblyId = toolAssemblyId.Value,
                    FromToolItemId = fromToolItemId.Value,
                    AssemblyToolItemSide = assemblyToolItemSide,
                    ToAssemblyItemGroup = assemblyItemGroup,
                    MsPort = msPort
                };
            // Unlike GetGroupedFiltersInformationExt, filters are never toggled from node
            // properties and no reset source is given.
            var param = new GetGroupedFiltersInformationContext(qc, nodeId, toolItems, assemblyConnectionContext, ignoreCache: ignoreCache,
                resetFromAssemblyToolItemId: null, groupStates: fgs, toggleActiveBasedOnTheNodeProperties: false, requestAllFilterValuesAndCounts: true,
                quickSearchString: lastFiltersUsed.QuickSearchString);
            return GetFilterValuesAndCounts(param, onResult);
        }

        public IList<IToolProductSparePart> ListSpareParts(IBrandedItem item, bool getExpandedProperties, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;
            // The item's own brand is used, not the brand in the settings; the result is copied
            // into a read-only list.
            return ListSpareParts(applicationSettings, item.ID, item.Brand, getExpandedProperties).ToList().AsReadOnly();
        }

        /// <summary>
        /// Batch form: one service call per item, results keyed by item ID.
        /// </summary>
        public IToolProductSpareParts ListSpareParts(IList<IBrandedItem> items, bool getExpandedProperties, IApplicationSettings applicationSettings = null)
        {
            // This overload checks only LoggedIn, not the full StateIsValid.
            if (!_clientState.LoggedIn)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;
            IToolProductSpareParts retList = new ToolProductSpareParts
            {
                ToolItemSpareParts = new Dictionary<long, List<IToolProductSparePart>>()
            };
            foreach (var item in items)
            {
                // Indexer assignment, so a repeated item ID keeps the parts of its last occurrence
                // instead of throwing.
                retList.ToolItemSpareParts[item.ID] = ListSpareParts(applicationSettings, item.ID, item.Brand, getExpandedProperties).ToList();
            }
            return retList;
        }

        /// <summary>
        /// Guarded wrapper returning the parent module node ids of a tool item through the
        /// inherited call.
        /// </summary>
        public IList<long> GetParentNodeIdsForToolItem(long objectId, Brand brand, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            return GetParentModuleNodeIdsForItem(applicationSettings, brand, objectId
                );
        }

        /// <summary>
        /// Guarded wrapper; customer part numbers are fetched for all given object ids in one call.
        /// </summary>
        public ICustomerPartNumbersForDisplayOnly GetCustomerPartNumbersForDisplayOnly(List<long> objectIds,
            IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            return GetCustomerPartNumbersForDisplayOnly(objectIds, applicationSettings
                );
        }

        /// <summary>
        /// Reads description bullets from the in-memory tree only; a missing node or empty bullets
        /// give an empty list, and the settings parameter is not used.
        /// </summary>
        public IList<string> FindDescription(IBrandedItem item, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            ClientToolProductTreeNode node = FindTreeNode(item);

            IList<string> retVal = new List<string>();
            // When present, the node's own bullet list is returned, not a copy.
            if (node != null && node.DescriptionBullets != null && node.DescriptionBullets.Count > 0)
                retVal = node.DescriptionBullets;

            return retVal;
        }

        /// <summary>
        /// Returns the tree node's technical document URLs, or a new empty dictionary when the node
        /// is missing or AnyOpt reports none.
        /// </summary>
        public Dictionary<TechnicalDocType, string> GetTechnicalDocUrls(IBrandedItem item, IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            Dictionary<TechnicalDocType, string> retVal = new Dictionary<TechnicalDocType, string>();

            var node = FindTreeNode(item);
            if (node == null || !node.TechnicalDocsUrls.AnyOpt())
                return retVal;
            else
                return node.TechnicalDocsUrls;
        }

        /// <summary>
        /// Looks the item up in the tree of the currently selected brand, then picks the image id
        /// for the requested type and size; null when the node is not in that tree.
        /// </summary>
        public string FindImageId(ItemBase item, ImageType imageType,
            ImageSize imageSize = ImageSize.OptimalSize)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            // The brand comes from the client's current settings, since ItemBase is not branded
            // here.
            ClientToolProductTreeNode node = FindTreeNode(new BrandedItem(item.ID, _clientState.ApplicationSettings.CurrentBrand));
            if (node != null)
                return FindIToolProductTreeNodeImageId(node, imageType, imageSize);
            else
                return null;
        }

        /// <summary>
        /// Same image lookup, but the node is found through the source info's node id or name.
        /// </summary>
        public string FindImageId(IToolsSourceInfo toolsSourceInfo, ImageType imageType,
            ImageSize imageSize = ImageSize.OptimalSize)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            // Uses the source-info lookup, which searches the client's current tree rather than a
            // per-brand tree.
            ClientToolProductTreeNode result = FindTreeNode(toolsSourceInfo);
            if (result != null)
                return FindIToolProductTreeNodeImageId(result, imageType, imageSize);
            else
                return null;
        }

        /// <summary>
        /// Downloads the image bytes for an item's image id; returns null with a null
        /// lastModifiedUtc when no id is found.
        /// </summary>
        public MemoryStream FindImage(ItemBase item, ImageType imageType, ImageSize imageSize,
            out DateTime? lastModifiedUtc, IApplicationSettings applicationSettings = null, Brand brand = Brand.None)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            // The out value must be set on every path, including the one where nothing is
            // downloaded.
            lastModifiedUtc = new DateTime?();
            MemoryStream image = null;
            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            // The image id is always looked up in the current brand's tree, even when a different
            // brand is passed for the download.
            string imageId = FindImageId(item, imageType, imageSize);

            // The brand parameter, Brand.None by default, is passed to the download unchanged.
            if (!string.IsNullOrEmpty(imageId))
                image = _miviNorClient.FileServiceClient.DownloadData(
                    applicationSettings, brand, imageId, out lastModifiedUtc, requester: DocumentRequester.OldDownloadClient);

            return image;
        }

        /// <summary>
        /// Builds the callout property table shown for a node's children or a single item: resolves
        /// the filter query, serves the table from the node's cache when allowed, otherwise fetches
        /// values by one of four paths, turns them into per-item display strings and caches the
        /// result when allowed.
        /// </summary>
        public INodeCallOutChildrenProperties FindProperties(ItemBase item, Brand brand, IApplicationSettings applicationSettings, Units units,
            bool isFindByParentId = true, bool includeInActiveCstSupport = true,
            IGroupedFilters filters = null, Units selectedFilterUnit = Units.OneSystem,
            long? toolAssemblyId = null, long? fromToolItemId = null, AssemblyItemGroup toAssemblyItemGroup = AssemblyItemGroup.None,
            AssemblyToolItemSide assemblyToolItemSide = AssemblyToolItemSide.Invalid, short? msPort = null,
            long? optMsObjectId = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            // Only selected filters compatible with the chosen unit system go into the query
            // string; with no filters the converted result is passed to AddQuickSearchFilter as
            // is.
            var filterQueryString = HelperFunctions.Convert(filters?.SelectedFilters
                                        .Where(f => f.Units.IsCompatibleUnitsSystem(selectedFilterUnit)).ToList());

            filterQueryString = HelperFunctions.AddQuickSearchFilter(filters, filterQueryString);

            // A null item means the brand's root node, so the brand's product tree must be loaded.
            if (item == null)
                item = new ItemCategory(null, _clientState.GetClientToolProductTree(brand).RootNodeId);

            Dictionary<long, List<IObjectPropertyValue>>
                calloutValues = new Dictionary<long, List<IObjectPropertyValue>>();


            // A null query string is treated as "all items", both for the cache key and for the
            // service calls.
            var queryString = filterQueryString ?? new QueryString(QueryString.AllString);

            // Handle when leaf node - Cannot use permutated caching when all inactive items must be fetched and displayed (called from New Job EDD Page)
            //Get all the Number and Unit (NuProps) for the node contents
            List<long> pcIds = new List<long>();
            // In the grid path the child ids become part of the cache key, so the same node with
            // different loaded children gets separate cache entries.
            if (!isFindByParentId && item is ItemGroup)
            {
                pcIds = ((ItemGroup)item).SubItems.Select(ib => ib.ID).ToList();
            }

            // The key combines query, context, brand, child ids and units; a change in any of them
            // misses the cache.
            ClientCacheID cacheId = new ClientCacheID(queryString, applicationSettings.CurrentQueryContext, brand, pcIds, units);
            var node = FindTreeNode(new BrandedItem(item.ID, brand));

            //merged filters are validated probably in GetMachineConnectableItemsInformationExt and results would have been placed in cache.
            bool isValidationRequired = toolAssemblyId > 0 && fromToolItemId.HasValue &&
                assemblyToolItemSide != AssemblyToolItemSide.Invalid;

            //Validation against merged filters require, to always fetch data.
            INodeCallOutChildrenProperties nodeCalloutValues = null;
            // The cache is read only for non-leaf items with no machine-side object, no assembly
            // validation, no filter that disallows caching, a node found in the tree and an
            // existing entry; a leaf Item always refetches.
            if (!optMsObjectId.HasValue && !isValidationRequired &&
                item is not Item && (filters == null || !filters.SelectedFilters.AnyOpt(p => !p.SupportsCaching))
                && node != null &&
                node.TryGetCalloutValueTable(cacheId, out nodeCalloutValues))
            {
                // The cached table itself is updated in place, so the two fields refreshed below
                // also change what later hits see.
                var cachedCalloutValues = (NodeCallOutChildrenProperties)nodeCalloutValues;

                // Customer part numbers and inventory are fetched again on every cache hit; the
                // rest of the table is served from the cache.
                var nodeMutableValuesInCache = GetNodeMutableValuesForChildren(brand, units, new ObjectID(node.ID, node),
                    queryString, applicationSettings);
                cachedCalloutValues.CustomerPartNumbers = nodeMutableValuesInCache?.CustomerPartNumbers;
                cachedCalloutValues.ProductsInInventory = nodeMutableValuesInCache?.ProductsInInventory;
                return cachedCalloutValues;
            }

            // Each fetch path fills only some of these locals; whatever a path leaves null is
            // passed to the result as null.
            Dictionary<ItemBase, Dictionary<PropId, string>>
                propertiesLocal = new Dictionary<ItemBase, Dictionary<PropId, string>>();

            IList<IObjectPropertyValue> opvListLocal = null;
            IList<KeyValuePair<string, int>> productBrandsLocal = null;
            IList<KeyValuePair<string, int>> applicationsLocal = null;
            IList<IObjectPropertyValue> productPropertyValues = null;
            Dictionary<PropId, ITypedPropertyExt> propertiesExtLocal = null;
            Dictionary<PropId, string> propertyCalloutsLocal = null;
            Dictionary<PropId, string> propertyTooltipsLocal = null;
            List<IGradeMaterialGroupInfo> gradeMaterialGroupInfoLocal = null;
            List<string> footnotesLocal = null;
            string nodeNameLocal = "";
            ToolLibraryType targetLibraryTypeLocal = ToolLibraryType.None;
            Dictionary<ProductFlag, List<long>> productsToFlagLocal = null;
            Dictionary<PropId, PropId> publisherPropertyMappingLocal = null;
            Dictionary<long, ICustomerPartNumbersInfo> cpnsLocal = null;
            List<long> productsInInventory = null;
            IList<IAdditionalDocument> additionalDocumentsLocal = null;

            // Built only when validation is required, which already implies a from-item id and a
            // valid side.
            AssemblyConnectionContext assemblyConnectionContext =
                (!isValidationRequired || !fromToolItemId.HasValue || assemblyToolItemSide == AssemblyToolItemSide.Invalid) ? null :
                new AssemblyConnectionContext
                {
                    AssemblyId = toolAssemblyId.Value,
                    FromToolItemId = fromToolItemId.Value,
                    AssemblyToolItemSide = assemblyToolItemSide,
                    ToAssemblyItemGroup = toAssemblyItemGroup,
                    MsPort = msPort
                };

            if (isFindByParentId)
            {
                PropertySpecList pl;

                // A single leaf item fetches a fixed property set for itself alone, without the
                // node callout call.
                if (item is Item)
                {
                    pl = new PropertySpecList
                    {
                        new PropertySpec(PropId.Area),
                        new PropertySpec(PropId.ProductCategory),
                        new PropertySpec(PropId.InventoryInformation)
                    };

                    // Only MetricSystem selects the metric manufacturer property; any other unit
                    // value, BothSystems included, selects the imperial one.
                    if (units == Units.MetricSystem)
                        pl.Add(new PropertySpec(PropId.ManufacturerMetric));
                    else
                        pl.Add(new PropertySpec(PropId.ManufacturerImperial));

                    opvListLocal = ListValuesForObjects(applicationSettings, pl, new List<IBrandedNodeId>() { new BrandedNodeId(item.ID, brand) });
                }

                else
                {
                    // For a node, the callout call returns the column set, names, tooltips and
                    // other data; Area is requested in addition.
                    pl = new PropertySpecList { new PropertySpec(PropId.Area) };

                    var call = ListNodeCalloutValuesForChildren(applicationSettings, brand, units,
                        new ObjectID(item.ID, null), queryString,
                        pl, includeInActiveCstSupport: includeInActiveCstSupport,
                        optMsObjectId: null, assemblyConnectionContext: assemblyConnectionContext);
                    productBrandsLocal = call.ProductBrands;
                    productPropertyValues = call.ProductImagePropertyValues;
                    applicationsLocal = call.Applications;
                    opvListLocal = call.ObjectPropertyValues;
                    propertiesExtLocal = call.PropertiesExt;
                    propertyCalloutsLocal = call.PropertyCallouts;
                    propertyTooltipsLocal = call.PropertyToolTips;
                    gradeMaterialGroupInfoLocal = call.GradeMaterialGroupInfo;
                    footnotesLocal = call.Footnotes;
                    nodeNameLocal = call.NodeName;
                    targetLibraryTypeLocal = call.TargetLibraryType;
                    productsToFlagLocal = call.ProductsToFlag;
                    publisherPropertyMappingLocal = call.PublisherPropertyMapping;
                    cpnsLocal = call.CustomerPartNumbers;

                    productsInInventory = call.ProductsInInventory;
                    additionalDocumentsLocal = call.AdditionalDocuments;
                }
            }
            else // Use the multiple object value fetch method to get the call out data for all the child items of the grid
            {

                // Stays empty unless the item is an ItemGroup; null sub items are skipped.
                var subItemApIdList = new List<IBrandedNodeId>();
                if (item is ItemGroup)
                {
                    // Get the currently loaded cache of child items.
                    subItemApIdList = ((ItemGroup)item).SubItems.Where(subItem => null != subItem).Select(subItem => (IBrandedNodeId)new BrandedNodeId(subItem.ID, brand)).ToList();
                }


                PropertySpecList propertySpecList = null;
                // An item ID of 0 takes a direct value fetch for the loaded children, including
                // the tolerance and selection properties.
                if (item.ID == 0)
                {
                    // Get range values for use in sub-selectors with sliders.
                    propertySpecList = new PropertySpecList { { PropId.PublisherSuppliedPropertyMapping }, { PropId.ProductCategory }, { PropId.ToleranceMin }, { PropId.SelectionInfoImperial }, { PropId.Area }, { PropId.InventoryInformation } };
                    if (units == Units.MetricSystem)
                        propertySpecList.Add(PropId.ManufacturerMetric);
                    else
                        propertySpecList.Add(PropId.ManufacturerImperial);

                    opvListLocal = ListValuesForObjects(applicationSettings, propertySpecList, subItemApIdList);
                }
                else
                {
                    // Only need the descriptive text to Leaf items
                    propertySpecList = new PropertySpecList { { PropId.Area } };

                    // With no loaded children nothing is fetched, opvListLocal stays null and the
                    // empty result below is returned.
                    if (subItemApIdList.Count > 0)
                    {
                        // The explicit child ids replace the query string here, and the
                        // machine-side object id is passed through.
                        var call = ListNodeCalloutValuesForChildren(applicationSettings, brand, units,
                            new ObjectID(item.ID, null), queryString: null, optAdditionalProperties: propertySpecList,
                            optToolItemIds: subItemApIdList, optMsObjectId: optMsObjectId, includeInActiveCstSupport: includeInActiveCstSupport,
                            assemblyConnectionContext: assemblyConnectionContext);
                        productBrandsLocal = call.ProductBrands;
                        productPropertyValues = call.ProductImagePropertyValues;
                        applicationsLocal = call.Applications;
                        opvListLocal = call.ObjectPropertyValues;
                        propertiesExtLocal = call.PropertiesExt;
                        propertyCalloutsLocal = call.PropertyCallouts;
                        propertyTooltipsLocal = call.PropertyToolTips;
                        gradeMaterialGroupInfoLocal = call.GradeMaterialGroupInfo;
                        footnotesLocal = call.Footnotes;
                        nodeNameLocal = call.NodeName;
                        targetLibraryTypeLocal = call.TargetLibraryType;
                        productsToFlagLocal = call.ProductsToFlag;
                        publisherPropertyMappingLocal = call.PublisherPropertyMapping;
                        cpnsLocal = call.CustomerPartNumbers;
                        productsInInventory = call.ProductsInInventory;
                        additionalDocumentsLocal = call.AdditionalDocuments;
                    }
                }
            }

            // An empty result keeps the properties dictionary and the PropertiesExt from the call;
            // everything else is null and the library type is None; it is not cached.
            if (opvListLocal == null)
                return new NodeCallOutChildrenProperties(propertiesLocal, propertiesExtLocal, null, null, null, null, null, null, null, null, null, ToolLibraryType.None,
                    null, null);

            // Fills propertiesLocal with one row of display strings per object and returns the
            // column display names, which become the result's property columns.
            var propColumns = ProcessObjectPropertyValues(opvListLocal, calloutValues,
                propertiesLocal, propertiesExtLocal?.Keys.ToList(),
                gradeMaterialGroupInfoLocal, propertyCalloutsLocal);
            var calloutValuesLocal = new NodeCallOutChildrenProperties(propertiesLocal, propertiesExtLocal, productBrandsLocal, applicationsLocal, footnotesLocal,
                                                    propColumns, propertyTooltipsLocal, nodeNameLocal, productsToFlagLocal,
                                                    cpnsLocal, productsInInventory, targetLibraryTypeLocal, publisherPropertyMappingLocal, additionalDocumentsLocal);
            // The node's description bullets come first, followed by footnotes not already
            // present.
            calloutValuesLocal.InformationBullets = GetInformationBullets(node, footnotesLocal);
            calloutValuesLocal.ProductImagePropertyValues = GetProductImagePropertyValues(productPropertyValues);

            // Stored under the same cache key, except when a machine-side object or validation was
            // involved, because those results depend on more than the key holds.
            if (node != null && !optMsObjectId.HasValue && !isValidationRequired)
                node.SetCacheCalloutValueTable(cacheId, calloutValuesLocal);
            return calloutValuesLocal;
        }

        /// <summary>
        /// Callout table for one tool item shown with its parent node's column set: the parent's
        /// callout call provides columns and labels, then the item's values are fetched for exactly
        /// those columns; nothing is cached.
        /// </summary>
        public INodeCallOutChildrenProperties FindProperties(long parentNodeObjectId, long toolItemObjectId, Brand brand,
            IApplicationSettings applicationSettings, Units units, QueryString filter = null,
            bool includeInActiveCstSupport = true)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            Dictionary<long, List<IObjectPropertyValue>> calloutValues = new Dictionary<long, List<IObjectPropertyValue>>();

            // A null filter becomes the all-items query string for the parent callout call.
            if (filter == null)
                filter = new QueryString(QueryString.AllString);

            var properties = new Dictionary<ItemBase, Dictionary<PropId, string>>();

            var list = ListNodeCalloutValuesForChildren(applicationSettings, brand, units, new ObjectID(parentNodeObjectId, null), filter,
                new PropertySpecList { { PropId.Area } }, includeInActiveCstSupport: includeInActiveCstSupport);

            // Requesting the keys of PropertiesExt keeps the item's values in the parent's column
            // order.
            IEnumerable<IObjectPropertyValue> opvList = ListValuesForObjects(applicationSettings,
                new PropertySpecList(list.PropertiesExt.Keys), new List<IBrandedNodeId>() { new BrandedNodeId(toolItemObjectId, brand) });

            var productBrands = list.ProductBrands;
            var applications = list.Applications;
            var propertiesExt = list.PropertiesExt;
            var propertyCallouts = list.PropertyCallouts;
            var propertyTooltips = list.PropertyToolTips;
            var gradeMaterialGroupInfo = list.GradeMaterialGroupInfo;
            var footnotes = list.Footnotes;
            var nodeName = list.NodeName;
            var targetLibraryType = list.TargetLibraryType;
            var productsToFlag = list.ProductsToFlag;
            var cpns = list.CustomerPartNumbers;
            var prdInInventory = list.ProductsInInventory;
            var additionalDocuments = list.AdditionalDocuments;

            // On this path opvList is null only when the value fetch returns null; the empty
            // result still carries the parent's PropertiesExt.
            if (opvList == null)
                return new NodeCallOutChildrenProperties(properties, propertiesExt, null, null, null, null, null, null, null, null, null,
                    ToolLibraryType.None, null, null);

            var propColumns = ProcessObjectPropertyValues(opvList, calloutValues, properties,
                propertiesExt.Keys.ToList(), gradeMaterialGroupInfo, propertyCallouts);

            var calloutValuesLocal = new NodeCallOutChildrenProperties(properties,
                propertiesExt, productBrands, applications, footnotes, propColumns,
                propertyTooltips, nodeName, productsToFlag, cpns, prdInInventory, targetLibraryType, list.PublisherPropertyMapping,
                additionalDocuments);
            // Information bullets come from the tool item's own tree node, not the parent's.
            var rootProductNode = FindTreeNode(new BrandedItem(toolItemObjectId, brand));
            calloutValuesLocal.InformationBullets=GetInformationBullets(rootProductNode, footnotes);
            calloutValuesLocal.ProductImagePropertyValues = GetProductImagePropertyValues(list.ProductImagePropertyValues);
            return calloutValuesLocal;
        }

        /// <summary>
        /// Guarded wrapper fetching values that can change for a node's children, such as the
        /// customer part numbers and inventory read by FindProperties on a cache hit.
        /// </summary>
        public INodeObjectMutableInfo GetNodeMutableValuesForChildren(Brand brand, Units units, IObjectID nodeId, QueryString queryString,
            IApplicationSettings applicationSettings = null, IEnumerable<IBrandedNodeId> optToolItemIds = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;
            return GetNodeMutableValuesForChildren(
                applicationSettings,
                brand,
                units,
                nodeId,
                queryString,
                optToolItemIds
                );
        }

        /// <summary>
        /// Merges a node's description bullets with footnotes into a new list, dropping footnotes
        /// already present; e.g. bullets [a, b] and footnotes [b, c, c] give [a, b, c].
        /// </summary>
        public IList<string> GetInformationBullets(ClientToolProductTreeNode node, IList<string> footnotes)
        {
            IList<string> informationBullets = new List<string>();

            if (node != null && node.DescriptionBullets != null)
            {
                // Copied so that appending footnotes never changes the node's own list.
                informationBullets = new List<string>(node.DescriptionBullets);
            }
            if (footnotes != null)
            {
                // The Where is evaluated lazily while the list grows, so a footnote repeated in
                // the input is added only once.
                foreach (string footnote in footnotes.Where(footnote => !informationBullets.Contains(footnote)))
                {
                    informationBullets.Add(footnote);
                }
            }
            return informationBullets;
        }

        /// <summary>
        /// Returns the ancestry of a node as a stack whose top is the id-0 entry, so popping yields
        /// the path from the top down to the node.
        /// </summary>
        public Stack<IBrandedNodeId> GetParentHierarchyFlatList(IBrandedNodeId nodeId, bool skipIfTheOnlyChild = true)
        {
            Stack<IBrandedNodeId> parentsList = new Stack<IBrandedNodeId>();
            return GetParentHierarchyFlatList(nodeId, parentsList, skipIfTheOnlyChild);
        }

        /// <summary>
        /// No login check; throws if no tree is loaded for the brand.
        /// </summary>
        public long GetSecondaryRootNodeId(Brand brand)
        {
            return _clientState.GetClientToolProductTree(brand).SecondaryRootNodeId;
        }

        /// <summary>
        /// Climbs the first parent of each node until a parent lookup finds nothing and returns the
        /// last node found; it returns null when the start node is not found and no node is found
        /// for id 0.
        /// </summary>
        public ClientToolProductTreeNode GetRootNodeOfNodeId(Brand brand, long nodeId)
        {
            ClientToolProductTreeNode clientNode = FindTreeNode(new BrandedItem(nodeId, brand));
            while (true)
            {
                // A missing node yields id 0, which skips the id lookup in FindTreeNode.
                BrandedItem bi = new BrandedItem(clientNode == null ? 0 : (clientNode.ParentNodeIds.FirstOrDefault()), brand);

                var parentNode = FindTreeNode(bi);
                if (parentNode == null)
                    return clientNode;

                clientNode = parentNode;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Groups a service group's items under ItemGroup entries, one per parent object, in order
        /// of first appearance; e.g. items (1, parent 10), (2, parent 20), (3, parent 10) become
        /// [group 10 {1, 3}, group 20 {2}].
        /// </summary>
        private ToolItemGroup CreateToolItemGroupFromMap(Brand brand,
            KeyValuePair<IRelatedItemsGroupKey, IItemsInformation> groupToItemsMap)
        {
            ToolItemGroup toolItemGroup = new ToolItemGroup();
            List<ItemBase> tools = new List<ItemBase>();
            toolItemGroup.Name = groupToItemsMap.Key.GroupDescription;
            toolItemGroup.Id = groupToItemsMap.Key.GroupId;
            toolItemGroup.SubId = groupToItemsMap.Key.PortNumber;

            // Items is read without a null check, so a group whose information is null throws
            // here.
            foreach (var pco in groupToItemsMap.Value.Items)
            {
                var toolItem = new Item(pco.ObjectId);
                // A linear search over the groups built so far; parents are matched by object id
                // only.
                var parentGroups = tools.Where(p => p.ID == pco.ParentObjId).ToList();
                if (!parentGroups.Any())
                {
                    // Parent nodes are looked up in the product tree of the group's brand; a
                    // missing tree throws here.
                    var parentNode = _clientState.GetClientToolProductTree(brand).FindTreeNodeGivenObjectId(pco.ParentObjId);
                    string groupName = null;
                    if (parentNode != null)
                    {
                        // Plain node names are used only for the "Tool Item" group of brands other
                        // than ExtendedNodeNameBrand; all other groups prefer the extended name
                        // and fall back to the plain one.
                        groupName = brand != ExtendedNodeNameBrand && toolItemGroup.Name == "Tool Item"
                            ? parentNode.NodeName
                            : parentNode.ExtendedNodeName ?? parentNode.NodeName;
                    }

                    // A parent missing from the tree still gets a group, with a null name, no
                    // image map and an empty English name.
                    var parentGroup = new ItemGroup(groupName, pco.ParentObjId, parentNode?.ImageTypeToId,
                        parentNode != null ? parentNode.NodeNameEnglish : "", parentNode?.SecondaryNodeName);
                    parentGroup.SubItems.Add(toolItem);
                    tools.Add(parentGroup);
                }
                else
                {
                    // The as-cast leaves non-ItemGroup matches untouched, though only ItemGroup
                    // entries are added above.
                    var parentGroup = parentGroups.First() as ItemGroup;
                    if (parentGroup != null)
                        parentGroup.SubItems.Add(toolItem);
                }
            }

            // Group-level filters, when sent, are kept for both unit systems.
            toolItemGroup.Filters = groupToItemsMap.Value.GroupedFiltersInformation != null
                ? new GroupedFilters(groupToItemsMap.Value.GroupedFiltersInformation.FilterGroups, Units.BothSystems)
                : null;
            toolItemGroup.Tools = tools.AsReadOnly();
            return toolItemGroup;
        }

        /// <summary>
        /// Builds the manufacturer view of one tree node: for a category, one entry per child with
        /// cached or fetched counts; for a group, its tool items. The result is always a single
        /// group keyed by id 0, port 0 and the brand.
        /// </summary>
        private Dictionary<IRelatedItemsGroupKey, IToolItemGroup> FindNormalItems(ItemBase item, Brand brand, IGroupedFilters filter,
            IApplicationSettings applicationSettings, Units selectedFilterUnit)
        {
            // When the node is not in the tree, the returned group has no tools.
            ClientToolProductTreeNode node = FindTreeNode(new BrandedItem(item.ID, brand));
            ToolItemGroup toolItemGroup = new ToolItemGroup();
            List<ItemBase> tools = new List<ItemBase>();
            // Ensures FillCacheChildCount runs at most once per call even if many children miss
            // the cache.
            bool isCacheFilled = false;

            var filterQueryString = HelperFunctions.Convert(filter?.SelectedFilters
                                        .Where(f => f.Units.IsCompatibleUnitsSystem(selectedFilterUnit)).ToList());
            filterQueryString = HelperFunctions.AddQuickSearchFilter(filter, filterQueryString);

            // True when any selected filter disallows caching; then cached counts are always
            // refreshed through FillCacheChildCount.
            bool hasNonCachingFilters = filter != null && filter.SelectedFilters.AnyOpt(p => !p.SupportsCaching);

            if (node != null)
            {
                if (item is ItemCategory)
                {
                    IEnumerable<IToolProductTreeNodeCount> nodeCounts = null;
                    foreach (var child in node.GetChildren())
                    {
                        ItemBase childItem = null;
                        // Terminal children become groups holding one placeholder Item(-1) per
                        // counted tool, so the view can show counts before real ids are loaded.
                        if (child.IsTerminalNode)
                        {
                            var terminalGroup = new ItemGroup(child.NodeName, child.ID, child.ImageTypeToId, child.NodeNameEnglish,
                                child.SecondaryNodeName);
                            // Counts are cached per filter query, context and brand, without child
                            // ids.
                            var cacheId = new ClientCacheID(filterQueryString, applicationSettings.CurrentQueryContext, brand, null);
                            // On a cache miss, counts for all children are fetched once and reused
                            // for the remaining terminal children; these fetched counts are not
                            // stored on the nodes.
                            if (!child.TryGetChildCount(cacheId, out long count))
                            {
                                if (nodeCounts == null)
                                    nodeCounts = ListTreeNodeCounts(applicationSettings, new ObjectID(item.ID, null), filterQueryString, true);

                                // A child absent from the counts keeps the value TryGetChildCount
                                // left in count.
                                var counts = nodeCounts.Where(p => p.ObjectId == child.ID).Select(p => p.ToolItemCount);
                                if (counts.Any())
                                    count = counts.First();
                            }

                            // e.g. a count of 3 adds three Item(-1) placeholders.
                            for (int i = 0; i < count; i++)
                                terminalGroup.SubItems.Add(new Item(-1));

                            childItem = terminalGroup;
                        }
                        else
                        {
                            // Take over the description of the only terminal child holding tools.
                            bool isTerminalNode = child.IsTerminalNode;
                            // The current values are saved so they can be restored when no single
                            // terminal grandchild holds tools.
                            var descriptionBullets = child.DescriptionBullets;
                            string secondaryNodeName = child.SecondaryNodeName;
                            var technicalDocsUrls = child.TechnicalDocsUrls;
                            // Counts terminal grandchildren with cached tool counts above zero;
                            // the last such grandchild's description, secondary name and document
                            // links are copied onto the child as they are found.
                            int terminalChildrenWithTools = 0;
                            bool hasNonTerminalChild = false;

                            // Only the child's direct children are inspected, using cached counts
                            // only, with no service call.
                            foreach (var grandChild in child.GetChildren())
                            {
                                if (grandChild == null)
                                    continue;

                                var cacheId = new ClientCacheID(filterQueryString, applicationSettings.CurrentQueryContext, brand, null);
                                if (grandChild.IsTerminalNode)
                                {
                                    grandChild.TryGetChildCount(cacheId, out long grandChildCount);
                                    if (grandChildCount > 0)
                                    {
                                        child.DescriptionBullets = grandChild.DescriptionBullets;
                                        child.SecondaryNodeName = grandChild.SecondaryNodeName;
                                        child.TechnicalDocsUrls = grandChild.TechnicalDocsUrls;
                                        terminalChildrenWithTools++;
                                    }
                                }
                                else
                                {
                                    // One non-terminal grandchild is enough to cancel the
                                    // takeover, so the scan stops.
                                    hasNonTerminalChild = true;
                                    break;
                                }
                            }

                            // With more than one terminal grandchild holding tools, or a
                            // non-terminal one, the saved values are put back; with zero nothing
                            // was copied.
                            if (terminalChildrenWithTools > 1 || hasNonTerminalChild)
                            {
                                child.IsTerminalNode = isTerminalNode;
                                child.DescriptionBullets = descriptionBullets;
                                child.SecondaryNodeName = secondaryNodeName;
                                child.TechnicalDocsUrls = technicalDocsUrls;
                            }
                        }

                        // Children with a logical level become custom layout categories, replacing
                        // any terminal group built above.
                        if (child.LogicalLevel > 0)
                        {
                            List<long> logicalChildren = null;
                            if (child.LogicalChildren != null && child.LogicalChildren.Any())
                                logicalChildren = child.LogicalChildren.ToList();

                            var customLayoutCategory = new CustomLayoutCategory(child.NodeName, child.ID, child.ImageTypeToId,
                                child.NodeNameEnglish, child.SecondaryNodeName, logicalChildren, child.LogicalLevel);
                            var cacheId = new ClientCacheID(filterQueryString, applicationSettings.CurrentQueryContext, brand, null);
                            // The non-short-circuit | always runs the first TryGetChildCount, so
                            // SubItemsCount is filled from the cache even when non-caching filters
                            // force a refresh.
                            if (!child.TryGetChildCount(cacheId, out customLayoutCategory.SubItemsCount) | hasNonCachingFilters)
                            {
                                // FillCacheChildCount refreshes counts for all children of the
                                // node at once, so later children read them from the cache.
                                if (!isCacheFilled)
                                {
                                    FillCacheChildCount(brand, node, filterQueryString, applicationSettings);
                                    isCacheFilled = true;
                                }
                                // After the refresh a child absent from the service counts reads
                                // 0, because FillCacheChildCount first zeroes the whole subtree.
                                child.TryGetChildCount(cacheId, out customLayoutCategory.SubItemsCount);
                            }
                            childItem = customLayoutCategory;
                        }

                        // Still null means a non-terminal child without a logical level, which
                        // becomes a plain category.
                        if (childItem == null)
                        {
                            var itemCategory = new ItemCategory(child.NodeName, child.ID, child.ImageTypeToId, child.NodeNameEnglish,
                                child.SecondaryNodeName);
                            var cacheId = new ClientCacheID(filterQueryString, applicationSettings.CurrentQueryContext, brand, null);
                            // Same cache-then-refresh rule as for custom layout categories.
                            if (!child.TryGetChildCount(cacheId, out itemCategory.SubItemsCount) | hasNonCachingFilters)
                            {
                                if (!isCacheFilled)
                                {
                                    FillCacheChildCount(brand, node, filterQueryString, applicationSettings);
                                    isCacheFilled = true;
                                }
                                child.TryGetChildCount(cacheId, out itemCategory.SubItemsCount);
                            }
                            childItem = itemCategory;
                        }

                        tools.Add(childItem);
                    }
                }
                else if (item is ItemGroup group)
                {
                    // Tool item ids come from the node's cache or the service, and the group's
                    // SubItems are replaced so the caller's group holds the loaded items.
                    var toolItems = FindToolItemsInCacheOrInWebService(brand, node, filterQueryString, applicationSettings);
                    tools.AddRange(toolItems);
                    group.SubItems.Clear();
                    foreach (var toolItem in toolItems)
                        group.SubItems.Add(toolItem);
                }
            }

            var retVal = new Dictionary<IRelatedItemsGroupKey, IToolItemGroup>();
            // Manufacturer results always use group id 0, the name of ItemType.ManufacturerTool
            // and port 0.
            toolItemGroup.Id = 0;
            toolItemGroup.Name = ItemType.ManufacturerTool.ToString();
            toolItemGroup.SubId = 0;
            retVal.Add(new RelatedItemsGroupKey()
            {
                GroupId = toolItemGroup.Id,
                GroupDescription = toolItemGroup.Name,
                PortNumber = toolItemGroup.SubId,
                Brand = brand
            }, toolItemGroup);
            // Set after the group is added to the dictionary; the dictionary holds the same
            // object, so the tools are visible through it.
            toolItemGroup.Tools = tools.AsReadOnly();
            return retVal;
        }

        /// <summary>
        /// Returns the node's tool items as Item objects, caching the child id list on the node for
        /// the filter, context and brand.
        /// </summary>
        private IList<Item> FindToolItemsInCacheOrInWebService(Brand brand, ClientToolProductTreeNode node, QueryString filter,
            IApplicationSettings applicationSettings)
        {
            List<long> childIds = null;
            List<Item> retVal = new List<Item>();

            // Null is normalized before the key is built, so a null filter and the all-items query
            // share a cache entry.
            if (filter == null)
                filter = new QueryString(QueryString.AllString);

            ClientCacheID cacheId = new ClientCacheID(filter, applicationSettings.CurrentQueryContext, brand, null);
            if (!node.TryGetChildIds(cacheId, out childIds))
            {
                // Each returned id is cast to ObjectID and only its database key is kept.
                childIds = FindToolItems(applicationSettings, node, filter).Cast<ObjectID>().Select(oId => oId.DbKey).ToList();
                // Stored even when the list is empty, so an empty result is not refetched.
                node.SetCacheChildIds(cacheId, childIds);
            }

            if (childIds != null && childIds.Count > 0)
                retVal.AddRange(childIds.Select(oid => new Item(oid)));

            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Recursively pushes nodes from the start node upward until a node with id 0 is reached,
        /// which is pushed last and ends the recursion.
        /// </summary>
        private Stack<IBrandedNodeId> GetParentHierarchyFlatList(IBrandedNodeId nodeId, Stack<IBrandedNodeId> parentsList,
            bool skipIfTheOnlyChild)
        {
            if (nodeId.Id == 0)
            {
                parentsList.Push(nodeId);
                return parentsList;
            }
            // Returns the parent of the node it pushed, which may be several levels up when
            // only-child chains were skipped.
            var parent = AddNodeToHierarchyList(nodeId, parentsList, skipIfTheOnlyChild);
            return GetParentHierarchyFlatList(parent, parentsList, skipIfTheOnlyChild);
        }

        /// <summary>
        /// Refreshes the cached child counts below a node for one filter: the whole subtree is
        /// zeroed first, then the counts from the service are written to the nodes they name.
        /// </summary>
        private void FillCacheChildCount(Brand brand, ClientToolProductTreeNode node, QueryString filter,
            IApplicationSettings applicationSettings = null)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            if (applicationSettings == null)
                applicationSettings = _clientState.ApplicationSettings;

            // Same key shape as in FindNormalItems, so the counts written here are the ones it
            // reads.
            ClientCacheID cacheID = new ClientCacheID(filter, applicationSettings.CurrentQueryContext, brand, null);
            // Counts are written through the brand's node dictionary; counts for object ids absent
            // from it are dropped.
            ConcurrentDictionary<long, ClientToolProductTreeNode> nodeDictionary = _clientState.BrandCatalogsManager.GetProductTreeNodesDictionary(brand);
            // Zeroing first makes a child missing from the service counts read as 0 instead of a
            // cache miss.
            RecursiveCacheFill(node, cacheID, 0);

            // The node itself is passed with its id so the count call can use it.
            var childCounts = GetChildCount(new ObjectID(node.ID, node), filter, applicationSettings);
            // Counts are written in parallel, each to its own node's cache.
            Parallel.ForEach(childCounts, childCount =>
            {
                if (nodeDictionary.ContainsKey(childCount.ObjectId))
                    nodeDictionary[childCount.ObjectId].SetCacheChildCount(cacheID, childCount.ToolItemCount);
            });
        }

        /// <summary>
        /// Returns the node's image id for the type and size, or null when the lookup throws; the
        /// exception is logged, not rethrown.
        /// </summary>
        private string FindIToolProductTreeNodeImageId(ClientToolProductTreeNode productNode, ImageType imageType, ImageSize imageSize)
        {
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            string result = null;
            try
            {
                result = ToolProductTreeHelper.FindToolProductTreeNodeImageId(productNode, imageType, imageSize);
            }
            catch (Exception ex)
            {
                // Logged under this fixed name, not the method name.
                _clientState.Log("GetToolProductTreeNodeImage", ex);
            }

            return result;
        }

        /// <summary>
        ///     This is used to prefill the cache, so not all data is retrieved from the service. This avoids waiting at higher
        ///     levels of the product tree.
        /// </summary>
        /// <param name="root">The root node</param>
        /// <param name="cacheId">The cache ID.</param>
        /// <param name="count">The count to fill</param>
        private void RecursiveCacheFill(ClientToolProductTreeNode root, ClientCacheID cacheId, long count)
        {
            // Depth-first: children are filled before the node itself, so the whole subtree
            // receives the count.
            if (root.ChildNodes != null && root.ChildNodes.Count > 0)
            {
                foreach (var node in root.ChildNodes)
                {
                    RecursiveCacheFill(node, cacheId, count);
                }
            }
            // The caller passes 0, marking every node below the start as holding no tools until
            // real counts arrive.
            root.SetCacheChildCount(cacheId, count);
        }

        /// <summary>
        /// Pushes one node onto the stack and returns its parent; with skipIfTheOnlyChild it first
        /// climbs while the parent has exactly one child, so a chain of only children is
        /// represented by its topmost member.
        /// </summary>
        private IBrandedNodeId AddNodeToHierarchyList(IBrandedNodeId nodeId, Stack<IBrandedNodeId> parentsList,
            bool skipIfTheOnlyChild)
        {
            bool continueOnParent;
            IBrandedNodeId parentNode;
            do
            {
                // A node not in the tree gets parent id 0, which ends the hierarchy walk on the
                // next recursion.
                var nodeItem = FindTreeNode(new BrandedItem(nodeId.Id, nodeId.Brand));
                parentNode = new BrandedNodeId(null == nodeItem ? 0 : (nodeItem.ParentNodeIds.FirstOrDefault()),
                    nodeId.Brand);
                // Without skipping, continueOnParent is never read, so the break avoids the
                // unassigned check.
                if (!skipIfTheOnlyChild)
                    break;

                nodeItem = FindTreeNode(new BrandedItem(parentNode.Id, parentNode.Brand));

                // A parent with exactly one child means the current node adds nothing to the path,
                // so the parent is evaluated instead.
                continueOnParent = null != nodeItem && nodeItem.ChildNodes.Count() == 1;

                if (continueOnParent)
                    nodeId = parentNode; //use the parent to evaluate
            }
            while (continueOnParent);

            // The pushed node is the last one evaluated, possibly an ancestor of the original.
            parentsList.Push(nodeId);
            return parentNode;
        }

        /// <inheritdoc />
        public ClientToolProductTreeNode FindTreeNode(IToolsSourceInfo toolsSourceInfo)
        {
            // Searches the client's current tree, by node id when it is positive, then by display
            // name when the id finds nothing.
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            ClientToolProductTreeNode result = null;

            //Perform this first for speed improvement.
            if (toolsSourceInfo.NodeId > 0)
                result = _clientState.ClientToolProductTree.FindTreeNodeGivenObjectId(toolsSourceInfo.NodeId);
            // The name lookup runs only when the id lookup failed and a name is given.
            if (result == null && !string.IsNullOrEmpty(toolsSourceInfo.Name))
                result = _clientState.ClientToolProductTree.FindTreeNodeGivenName(toolsSourceInfo.Name);

            return result;
        }

        /// <inheritdoc />
        public ClientToolProductTreeNode FindTreeNodeByUniqueName(IToolsSourceInfo toolsSourceInfo)
        {
            // Same lookup as FindTreeNode for source info, but the name fallback matches unique
            // names.
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            ClientToolProductTreeNode
                result = null;
            //Perform this first for speed improvement.
            if (toolsSourceInfo.NodeId > 0)
                result = _clientState.ClientToolProductTree.FindTreeNodeGivenObjectId(toolsSourceInfo.NodeId);
            if (result == null && !string.IsNullOrEmpty(toolsSourceInfo.Name))
                result = _clientState.ClientToolProductTree.FindTreeNodeGivenUniqueName(toolsSourceInfo.Name);

            return result;
        }

        /// <summary>
        ///     Processes the object property list. DataContract.IObjectPropertyValue object
        /// </summary>
        /// <param name="opvList">The object property values list.</param>
        /// <param name="calloutValues">The callout values.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="propertyOder">The property order.</param>
        /// <param name="gradeMaterialGroupInfos">The grade material group information list.</param>
        Dictionary<PropId, string> ProcessObjectPropertyValues(IEnumerable<IObjectPropertyValue> opvList, Dictionary<long, List<IObjectPropertyValue>> calloutValues, Dictionary<ItemBase, Dictionary<PropId, string>> properties, IList<PropId> propertyOder, List<IGradeMaterialGroupInfo> gradeMaterialGroupInfos, Dictionary<PropId, string> propertyCallouts)
        {
            // Groups values by object id; with a property order each object gets one slot per
            // ordered property, e.g. order [A, B, C] and a value for B on object 7 give [null,
            // value, null]; without an order values are appended in arrival order.
            foreach (var opv in opvList)
            {
                if (calloutValues.ContainsKey(opv.ObjectId))
                {
                    // In ordered mode a later value for the same property overwrites the slot.
                    if (propertyOder != null && propertyOder.Count > 0)
                        calloutValues[opv.ObjectId][propertyOder.IndexOf(opv.PropertyId)] = opv;
                    else
                        calloutValues[opv.ObjectId].Add(opv);
                }
                else
                {
                    if (propertyOder != null && propertyOder.Count > 0)
                    {
                        // Slots start as null so that properties missing for an object stay empty.
                        var p = new List<IObjectPropertyValue>(Enumerable.Repeat(default(IObjectPropertyValue), propertyOder.Count));
                        p[propertyOder.IndexOf(opv.PropertyId)] = opv;
                        calloutValues.Add(opv.ObjectId, p);
                    }
                    else
                        calloutValues.Add(opv.ObjectId, new List<IObjectPropertyValue>() { opv });
                }
            }
            // Grade material information, when present, extends the grouped values through the
            // helper, using the shared property cache.
            if (gradeMaterialGroupInfos is { } && gradeMaterialGroupInfos.Any())
            {
                ToolProductTreeHelper.ExtendOPVWithMaterialGradeInformation(calloutValues, gradeMaterialGroupInfos,
                    _miviNorClient.PropCache);
            }

            // Columns are collected in first-seen order across objects; each property appears
            // once.
            var typedPropList = new List<ITypedProperty>();

            // Build a list of typed properties (columns) for the grid.
            foreach (var val in calloutValues.Keys)
            {
                int i = 0;
                foreach (var calloutValue in calloutValues[val])
                {
                    // An empty slot still makes a column when the helper reports a value at that
                    // index, so a property present for some objects gets a column for all.
                    if (calloutValue != null || (propertyOder != null && ToolProductTreeHelper.PropertyHasValue(calloutValues, i)))
                    {
                        // For an empty slot the property comes from the order list at the same
                        // index.
                        var propertyId = calloutValue?.PropertyId ?? propertyOder[i];
                        var prop = _miviNorClient.PropCache.GetPropById(propertyId);
                        if (!typedPropList.Contains(prop))
                            typedPropList.Add(prop);
                    }

                    i += 1;
                }
            }

            // Maps each column property to its display name; the first name computed for a
            // property wins.
            Dictionary<PropId, string> propertyCalloutsLocal = new Dictionary<PropId, string>();

            foreach (long val in calloutValues.Keys)
            {
                // Each object becomes a new Item key, so the properties dictionary is keyed by new
                // objects on every call.
                ItemBase ib = new Item(val);
                properties.Add(ib, new Dictionary<PropId, string>());

                foreach (var prop in typedPropList)
                {
                    //decide what property names to use - short or long.
                    var propertyDisplayName = prop.Callout ?? prop.Name;
                    // A name from the service's callouts replaces the property's own callout or
                    // name when it is not null.
                    if (propertyCallouts != null)
                    {
                        var propName = propertyCallouts.FirstOrDefault(p => p.Key == prop.PropertyId).Value;
                        if (propName != null)
                            propertyDisplayName = propName;
                    }

                    var propId = prop.PropertyId;
                    if (!propertyCalloutsLocal.ContainsKey(propId))
                        propertyCalloutsLocal.Add(propId, propertyDisplayName);

                    // Finds the value by property id, so ordered and unordered lists are read the
                    // same way.
                    var myOpv = calloutValues[val].FirstOrDefault(cv => cv != null && cv.PropertyId == prop.PropertyId);

                    int i = 1;
                    while (properties[ib].ContainsKey(propId))
                    {
                        propertyDisplayName += " " + i++;
                    }

                    // Missing values show as "-".
                    if (myOpv == null)
                    {
                        properties[ib].Add(propId, "-");
                    }
                    else
                    {
                        // With no string and no numeric precision, the number is converted to
                        // long, dropping any fractional part: 12.7 shows as "12".
                        if (myOpv.StringValue == null && !prop.NumericPrecision.HasValue)
                        {
                            properties[ib].Add(propId, myOpv.StringValue ?? ((long)myOpv.NumericValue.Value).ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // Otherwise a string value wins; a number with precision is written as
                            // a double in invariant culture, e.g. 12.7 as "12.7".
                            properties[ib].Add(propId, myOpv.StringValue ?? ((double)myOpv.NumericValue.Value).ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            return propertyCalloutsLocal;
        }

        /// <inheritdoc />
        public ClientToolProductTreeNode FindTreeNode(IBrandedItem item)
        {
            // Looks in the item's brand tree by ID when the ID is positive, then by name when the
            // item carries one; a brand without a loaded tree yields null instead of throwing.
            if (!StateIsValid)
                throw new ClientException("Initialize the ToolSelector before using it.");

            ClientToolProductTreeNode result = null;

            if (item.ID > 0)
                result = _clientState.GetClientToolProductTree(item.Brand)?.FindTreeNodeGivenObjectId(item.ID);

            if (result == null)
            {
                //I needed to do this because of change in the definition of the IBrandedItem
                string itemName = null;
                // Only items implementing IItemName can be found by name; others return null when
                // the ID lookup fails.
                if (item is IItemName name)
                    itemName = name.Name;

                if (!string.IsNullOrEmpty(itemName))
                    result = _clientState.GetClientToolProductTree(item.Brand)?.FindTreeNodeGivenName(itemName);
            }

            return result;
        }

        /// <summary>
        /// Turns the flat image property values into a map from product id to property id to image
        /// id, or null when AnyOpt reports no values.
        /// </summary>
        private static IDictionary<long, Dictionary<PropId, string>> GetProductImagePropertyValues(
            IList<IObjectPropertyValue> productImagePropertyValues)
        {
            if (!productImagePropertyValues.AnyOpt())
                return null;
            IDictionary<long, Dictionary<PropId, string>> result = new Dictionary<long, Dictionary<PropId, string>>();
            foreach (var productImagePropertyValue in productImagePropertyValues)
            {
                var productId = productImagePropertyValue.ObjectId;
                var propId = productImagePropertyValue.PropertyId;
                var imageId = productImagePropertyValue.StringValue;
                // The first value for each product and property pair is kept; later duplicates are
                // ignored.
                var imagePropertyIdToImageId = result.GetValueOrDefault(productId);
                if (imagePropertyIdToImageId is null)
                    result.Add(productId, new Dictionary<PropId, string> { [propId] = imageId });
                else if (!imagePropertyIdToImageId.Keys.Contains(propId))
                    imagePropertyIdToImageId.Add(propId, imageId);
            }
            // Each product appears once, with all its distinct image properties.
            return result;
        }

        #endregion

        #endregion
    }
}
