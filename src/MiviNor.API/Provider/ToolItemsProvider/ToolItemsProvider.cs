/*
 * Builds the entries a user browses in the tool product tree. For a given node, it asks the
 * product client for the grouped items beneath it and wraps each item in a source-info object
 * whose kind depends on the item's type and assembly side. These entries are returned together
 * with the merged filter groups. GetToolItems chooses the filters from the session's current job,
 * then sends related insert-above requests down a connectable-items path and all other requests
 * through GetTreeChildren. GetTreeChildren descends through single-child levels and turns terminal
 * nodes into leaves. PopulateHistoryForToolItem rebuilds a node's breadcrumb trail by listing the
 * children of each ancestor in turn.
 */
#region Using Directives

using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Data.ProductTree;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.Provider;
using MiviNor.Interface.ProductTree;
using System;
using System.Collections.Generic;
using System.Linq;
using Brand = MiviNor.Enumerations.Enum.Brand;

#endregion

namespace MiviNor.API.Provider.ToolItemsProvider
{
    /// <summary>
    /// Works on top of the base class's ToolSelectionClient and AppSettings, and uses the product
    /// client for every tree query.
    /// </summary>
    public class ToolItemsProvider : DataProviderBase, IToolItemsProvider
    {
        #region Fields

        /// <summary>
        /// Answers IsTreeItemNew; it is built from the same selection client and settings as the
        /// base class.
        /// </summary>
        private readonly NewToolNodeCache _newToolNodeCache;
        /// <summary>
        /// Answers IsToolItemPreferred; it is built alongside the new-node cache in the
        /// constructor.
        /// </summary>
        private readonly PreferredToolItemCache _preferredToolItemCache;

        /// <summary>
        /// Every item lookup goes through this client: tree nodes, grouped children, connectable
        /// items and parent hierarchies.
        /// </summary>
        protected readonly IToolProductServiceClientWrapper ToolProductClient;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The two caches are created here rather than injected, so each provider instance owns its
        /// own caches.
        /// </summary>
        public ToolItemsProvider(IToolSelectionClient toolSelectionClient, IToolProductServiceClientWrapper toolProductClient, IApplicationSettings applicationSettings)
            : base(toolSelectionClient, applicationSettings)
        {
            _newToolNodeCache = new NewToolNodeCache(toolSelectionClient, applicationSettings);
            _preferredToolItemCache = new PreferredToolItemCache(toolSelectionClient, applicationSettings);

            ToolProductClient = toolProductClient;
        }

        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Returns null when there is no root source or the current job has no tool assembly.
        /// Otherwise it returns the children of the root together with the filter groups that apply
        /// to them.
        /// </summary>
        public IToolsSourceInfoAndGroupedFilters GetToolItems(ITreeItemsNodeSourceInfo rootSourceInfo, string alternativeName, ISession session)
        {
            // A job is created when none exists, and this happens before the null check on
            // rootSourceInfo. Even a call that returns null can therefore leave a new current job
            // on the user.
            if (session.Info.User.CurrentJob == null)
            {
                IJobInfoExtended jobInfo = new JobInfo();
                session.Info.User.CurrentJob = session.Info.User.AddJob(jobInfo, false);
            }

            if (rootSourceInfo == null)
            {
                return null;
            }

            // AddJob may still leave no current job, and a job without a current tool assembly has
            // no filters to read, so both cases return null.
            if (session.Info.User.CurrentJob == null || session.Info.User.CurrentJob.CurrentToolAssembly == null)
            {
                return null;
            }

            var selectedFilterUnit = session.Info.User.Preferences.FilterUnit;

            
            var sourceInfoBrand = rootSourceInfo.Brand != Brand.None ? rootSourceInfo.Brand : AppSettings.CurrentBrand;
            IGroupedFilters filters;
            // A custom tool search always keeps the assembly's current filters, even at the root.
            if (rootSourceInfo.IsForCustomToolSearch)
            {
                filters = session.Info.User.CurrentJob.CurrentToolAssembly.CurrentFilters;
            }
            else
            {
                // Filters are dropped only when the source cannot edit them and it points at the
                // top of the tree. The top is either node 0 or the root node for its side and
                // brand. Example: CanEditFilters false and NodeId 0 gives null filters, so the
                // root page ignores the assembly filters. The root lookup uses
                // rootSourceInfo.Brand as given, not a brand with a fallback applied.
                var clearFilter = !rootSourceInfo.CanEditFilters &&
                                  (rootSourceInfo.NodeId == 0 ||
                                   rootSourceInfo.NodeId ==
                                   ToolSelectionClient.GetRootNodeId(rootSourceInfo.ToolItemSide, rootSourceInfo.Brand));

                filters = clearFilter
                              ? null
                              : session.Info.User.CurrentJob.CurrentToolAssembly.CurrentFilters;
            }

            // A related insert-above source takes the connectable-items path. That path reads the
            // assembly's filters itself and ignores the filters chosen above.
            var relatedItemsSourceInfo = rootSourceInfo as IRelatedInsertAboveItemSourceInfo;
            IToolsSourceInfoAndGroupedFilters toolsSourceInfoAndGroupedFilters;

            if (relatedItemsSourceInfo != null)
            {
                toolsSourceInfoAndGroupedFilters = GetToolItems(relatedItemsSourceInfo, session);
            }
            else
            {
                // The source's FromToolItemId and FromToolItemPort become the related item id and
                // port passed down to the item lookup.
                toolsSourceInfoAndGroupedFilters = GetTreeChildren(rootSourceInfo, filters, selectedFilterUnit,
                                                                alternativeName, rootSourceInfo.FromToolItemId, rootSourceInfo.FromToolItemPort);
            }

            return toolsSourceInfoAndGroupedFilters;
        }

        /// <summary>
        /// Lists the items that can be connected in place of, or inserted at, the related item
        /// described by the source. Each one is wrapped as a leaf that carries the related-group
        /// information.
        /// </summary>
        private IToolsSourceInfoAndGroupedFilters GetToolItems(IRelatedInsertAboveItemSourceInfo relatedInsertAboveItemSourceInfo, ISession session)
        {
            // This overload is reached without the checks above, so it repeats the check for a
            // current tool assembly.
            if (session.Info.User.CurrentJob?.CurrentToolAssembly == null)
            {
                return null;
            }

            var filters = session.Info.User.CurrentJob.CurrentToolAssembly.CurrentFilters;

            var relatedItemGroups = new List<IRelatedItemsGroup>();

            Dictionary<IRelatedItemsGroupKey, IToolItemGroup> itemGroups;
            // The assembly side asks for swap candidates. The filter merge mode depends on whether
            // the assembly should fast-forward to the selected related item.
            if (relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side == AssemblyToolItemSide.AssemblySide)
            {
                itemGroups = ToolProductClient.GetConnectableItemsInformationForSwapping
                    (relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                        filters, relatedInsertAboveItemSourceInfo.Brand, AppSettings, 
                        session.Info.User.CurrentJob.CurrentToolAssembly.ShouldFastForwardToSelectedRelatedItem ?
                            FilterMergeMode.MatchLongestPath : FilterMergeMode.DescendantNodesCheck,
                            session.Info.User.Preferences.FilterUnit);   

                // Only the first matching group updates the incoming source; every later group is
                // still collected.
                var isFirstInsertSet = false;
                foreach (var keyValuePair in itemGroups)
                {
                    // Only ItemGroup tools contribute here, and each of their subitems becomes a
                    // ToolItemInfo keyed by the subitem ID and its group's ID.
                    var toolItems = keyValuePair.Value.Tools.
                        OfType<ItemGroup>().SelectMany(tool => tool.SubItems.Select(subitem => new ToolItemInfo(subitem.ID, tool.ID,
                            null, null, null, null,
                            relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side,
                            1,
                            relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                            0,
                            true)));

                    // The query is materialised once so that the emptiness check and the group
                    // constructor do not enumerate it twice.
                    var toolItemInfos = toolItems as ToolItemInfo[] ?? toolItems.ToArray();

                    // Groups whose tools yield no subitems are skipped and never become related
                    // groups.
                    if (toolItemInfos.AnyOpt())
                    {
                        // The group's images come from the first tool that has an image name.
                        var toolItemSubitem = keyValuePair.Value.Tools.FirstOrDefault(toolItem =>
                            !string.IsNullOrEmpty(ToolsTreeDataProvider.FindImageName(toolItem)));

                        // The key's GroupId is cast to AssemblyItemGroup. The group keeps the
                        // key's port and brand along with its filters and the raw item group.
                        var relatedItemGroup = new RelatedItemsGroup
                            (relatedInsertAboveItemSourceInfo.RelatedItemGroup.ToolItemId,
                                relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                                keyValuePair.Key.GroupDescription,
                                ToolsTreeDataProvider.FindImageName(toolItemSubitem),
                                ToolsTreeDataProvider.FindImageName(toolItemSubitem, true),
                                relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side,
                                (AssemblyItemGroup)keyValuePair.Key.GroupId, 
                                keyValuePair.Key.PortNumber, 
                                toolItemInfos,
                                keyValuePair.Value.Filters, 
                                null, keyValuePair.Value, 
                                relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemParentNodeId,
                                keyValuePair.Key.Brand);
                        relatedItemGroups.Add(relatedItemGroup);

                        // Once the source has been matched, the remaining groups are only added to
                        // the list.
                        if (isFirstInsertSet)
                            continue;

                        // A group matches the original related item when any of its tools has the
                        // related item's parent node and the group's port and side both equal
                        // those of the related item.
                        if (relatedItemGroup.Tools.Any(item => item.ParentNodeId == relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemParentNodeId) &&
                            (relatedItemGroup.PortNumber == relatedInsertAboveItemSourceInfo.RelatedItemGroup.PortNumber &&
                                relatedItemGroup.Side == relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side))
                        {
                            // The incoming source is changed in place. Its RelatedItemsGroupInfo
                            // is later copied into every leaf built below.
                            relatedInsertAboveItemSourceInfo.UpdateSourceProperties(relatedItemGroup);
                            relatedInsertAboveItemSourceInfo.RelatedItemsGroupInfo = relatedItemGroup;
                            isFirstInsertSet = true;
                        }
                    }                
                }

                // Each group's matching list holds every group of a different brand plus the group
                // itself. Example: groups A and C of brand X and B of brand Y give A the list [B,
                // A] and B the list [A, C, B].
                foreach (var relatedItemsGroup in relatedItemGroups)
                {
                    relatedItemsGroup.MatchingRelatedGroups = relatedItemGroups.Where(rg => rg.Brand != relatedItemsGroup.Brand).ToList();
                    relatedItemsGroup.MatchingRelatedGroups.Add(relatedItemsGroup);                
                }
            }
            else
            {
                // The insert path always uses DescendantNodesCheck, uses 0 when there is no
                // machine-side item id, and builds no related groups.
                itemGroups = ToolProductClient.GetConnectableItemsInformationForInserting(
                    relatedInsertAboveItemSourceInfo.RelatedItemGroup.MachineSideAssemblyItemId ?? 0,
                    relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                    filters, relatedInsertAboveItemSourceInfo.Brand, AppSettings,
                    FilterMergeMode.DescendantNodesCheck, session.Info.User.Preferences.FilterUnit);
            }

            // The client may return no dictionary, and then there is nothing to list.
            if (itemGroups == null)
            {
                return null;
            }


            // Only groups of the source's brand produce entries, and items with no subitems are
            // dropped. Each entry takes its port from its group key and keeps the incoming source
            // as its parent.
            IEnumerable<IToolsSourceInfo> toolsSourceInfoList = itemGroups.Keys
                .Where(k => k.Brand == relatedInsertAboveItemSourceInfo.Brand)
                .SelectMany(toolItemGroup =>
                    itemGroups[toolItemGroup].Tools
                        .Where(ItemHasSubitems)
                        .Select(item => PopulateToolsSourceInfo(
                                            relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side,
                                            item, 
                                            relatedInsertAboveItemSourceInfo.Brand,
                                            filters, 
                                            relatedToolItemId: relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                                            relatedToolItemPort: toolItemGroup.PortNumber, 
                                            itemGroup: itemGroups[toolItemGroup],
                                            parentSourceInfo: relatedInsertAboveItemSourceInfo)
                        )
                ).ToList();

            // Each entry is rewrapped as a related insert-above leaf with its own clone of the
            // filters. The clone is null when there are no filters or they are not ICloneable.
            var relatedInsertAboveItems = new List<IToolsSourceInfo>();
            foreach (var toolsSourceInfo in toolsSourceInfoList)
            {
                IRelatedInsertAboveItemsLeafSourceInfo relatedItem = new RelatedInsertAboveItemsLeafSourceInfo
                    (toolsSourceInfo.NodeId, 
                    toolsSourceInfo.Brand,
                    toolsSourceInfo.Name,
                    toolsSourceInfo.ImageName,
                    toolsSourceInfo.ArtworkImageName,
                    toolsSourceInfo.ToolItemsList,
                    relatedInsertAboveItemSourceInfo.RelatedItemGroup.Side,
                    (filters as ICloneable)?.Clone() as IGroupedFilters,
                    relatedInsertAboveItemSourceInfo.RelatedItemGroup.RelatedAssemblyItemId,
                    toolsSourceInfo.FromToolItemPort, toolsSourceInfo.ImageTypeToNameDictionary,
                    nameEnglish: toolsSourceInfo.NameEnglish,
                    secondaryName: toolsSourceInfo.SecondaryName,
                    relatedItemGroupPropertiesOwner: relatedInsertAboveItemSourceInfo.RelatedItemGroup)
                {
                    RelatedItemsGroupInfo = relatedInsertAboveItemSourceInfo.RelatedItemsGroupInfo
                };
                relatedInsertAboveItems.Add(relatedItem);
            }

            // Filter groups are merged from every returned group of any brand, not only from the
            // brand that was listed. The quick search text is carried over from the incoming
            // filters, or is empty when there are none.
            var groupedFilters = new GroupedFilters();
            groupedFilters.AddRange(itemGroups
                .Where(group => group.Value.Filters != null)
                .SelectMany(group => group.Value.Filters));
            groupedFilters.QuickSearchString = filters != null ? filters.QuickSearchString : "";

            return new ToolsSourceInfoAndGroupedFilters(relatedInsertAboveItems, groupedFilters);
        }
             

        /// <summary>
        /// Runs the recursive lookup and then turns terminal nodes into leaves. The leaves get the
        /// filter groups the lookup returned, or the caller's filters when it returned none.
        /// </summary>
        public IToolsSourceInfoAndGroupedFilters GetTreeChildren(IToolsSourceInfo toolsSourceInfo, IGroupedFilters filters,
        Units selectedFilterUnit = Units.Inch, string alternativeName = null, long? fromToolItemId = null, short? fromToolItemPort = null,
        bool getChildrenRecursively = true, bool useSecondaryRootNode = false)
        {
            IToolsSourceInfoAndGroupedFilters toolsSourceInfoAndGroupedFilters = GetTreeChildrenHelperRecursive(toolsSourceInfo, filters, 
                                                                                    selectedFilterUnit, alternativeName, fromToolItemId, 
                                                                                    fromToolItemPort, getChildrenRecursively, useSecondaryRootNode);

            toolsSourceInfoAndGroupedFilters.ToolsSourceInfos = ConvertLeavesToTerminalNodes(toolsSourceInfo,
                                        toolsSourceInfoAndGroupedFilters.GroupedFilters.AnyOpt() ? toolsSourceInfoAndGroupedFilters.GroupedFilters : filters, 
                                        fromToolItemId, fromToolItemPort, toolsSourceInfoAndGroupedFilters.ToolsSourceInfos);

            return toolsSourceInfoAndGroupedFilters;
        }

        /// <summary>
        /// Lists a single level: it fetches the grouped children and wraps every item that has
        /// subitems.
        /// </summary>
        private IToolsSourceInfoAndGroupedFilters GetTreeChildrenHelper(IToolsSourceInfo toolsSourceInfo, IGroupedFilters filters,
                                  Units selectedFilterUnit = Units.Inch, string alternativeName = null, long? relatedToolItemId = null,
                                  short? relatedToolItemPort = null, bool useSecondaryRootNode = false)
        {
            AssemblyToolItemSide itemSourceInfoSide;
            
            // The side comes back through the out parameter because it is worked out from the
            // source's type while the lookup is prepared.
            var itemGroups = GetTreeChildrenGroups(toolsSourceInfo, filters, out itemSourceInfoSide, selectedFilterUnit, relatedToolItemId, relatedToolItemPort, useSecondaryRootNode);

            // Here the brand comes from each group key, and no brand filter is applied, unlike the
            // related path.
            var toolList = itemGroups.Keys.SelectMany(toolItemGroup =>
                    itemGroups[toolItemGroup].Tools
                    .Where(ItemHasSubitems)
                    .Select(item => PopulateToolsSourceInfo(
                                        itemSourceInfoSide,
                                        item, 
                                        toolItemGroup.Brand,
                                        filters,
                                        alternativeName,
                                        relatedToolItemId,
                                        itemGroup: itemGroups[toolItemGroup],
                                        parentSourceInfo: toolsSourceInfo)
                    )
                ).ToList();

            // The filter groups of all returned groups are merged into one set, and the caller's
            // quick search text is kept.
            var groupedFilters = new GroupedFilters();
            groupedFilters.AddRange(itemGroups
                .Where(group => group.Value.Filters != null)
                .SelectMany(group => group.Value.Filters));
            groupedFilters.QuickSearchString = filters != null ? filters.QuickSearchString : "";

            return new ToolsSourceInfoAndGroupedFilters(toolList, groupedFilters);
        }

        /// <summary>
        /// Returns null when the node is not found or is not terminal. Otherwise the node is
        /// wrapped as an ItemGroup and built with side None, which takes the default branch of
        /// PopulateToolsSourceInfo. Its fields are then copied into a leaf with no filters.
        /// </summary>
        public ITreeItemsLeafSourceInfo GetLeafNodeToolSourceInfo(IBrandedNodeId nodeId, bool isForCustomTool)
        {
            ClientToolProductTreeNode node = ToolProductClient.FindTreeNode(new BrandedItem(nodeId.Id, nodeId.Brand));
            if (node != null && node.IsTerminalNode)
            {
                var term = new ItemGroup(node.NodeName, node.ID, node.ImageTypeToId, node.NodeNameEnglish, node.SecondaryNodeName);
                IToolsSourceInfo sourceInfo = PopulateToolsSourceInfo(AssemblyToolItemSide.None, term, nodeId.Brand, null);
                return new TreeItemsLeafSourceInfo(sourceInfo.NodeId, sourceInfo.Brand, sourceInfo.Name, sourceInfo.ImageName,
                                                        sourceInfo.ArtworkImageName, sourceInfo.ToolItemsList, AssemblyToolItemSide.None, null, 
                                                        imageTypeToNameDictionary: sourceInfo.ImageTypeToNameDictionary,
                                                        isForCustomTool: isForCustomTool, 
                                                        nameEnglish: sourceInfo.NameEnglish, 
                                                        secondaryName:  sourceInfo.SecondaryName);
            }
            return null;
        }

        /// <summary>
        /// A category counts when its SubItemsCount is not zero, and a group counts when it has at
        /// least one subitem. Any other item type never counts.
        /// </summary>
        public static bool ItemHasSubitems(ItemBase item)
        {
            var categoryItem = item as ItemCategory;
            if (categoryItem != null)
                return categoryItem.SubItemsCount != 0;
            var groupItem = item as ItemGroup;
            return groupItem != null && groupItem.SubItems.Any();
        }

        /// <summary>
        /// Picks the source-info kind from the item's type and, for groups, from the side. The
        /// result is null for an unhandled item type, or for an insert or assembly side without a
        /// related insert-above parent.
        /// </summary>
        public static IToolsSourceInfo PopulateToolsSourceInfo(AssemblyToolItemSide itemSourceInfoSide,
            ItemBase item, Brand brand, IGroupedFilters filters, string alternativeName = null,  long? relatedToolItemId = null,
            short? relatedToolItemPort = null, IToolItemGroup itemGroup = null, IToolsSourceInfo parentSourceInfo = null)
        {
            string itemName = null;
            var nameItem = item as IItemName;
            if (nameItem != null)
            {
                itemName = nameItem.Name;
            }

            // A missing or empty item name falls back to alternativeName, which may itself be
            // null.
            if (string.IsNullOrEmpty(itemName))
                itemName = alternativeName;

            IToolsSourceInfo toolsSourceInfo = null;

            // The custom layout category is tested before the plain category, so it gets the
            // hierarchical node with its logical level and children.
            var customLayoutCategory = item as CustomLayoutCategory;
            if (customLayoutCategory != null)
            {
                var customLayoutCategorySubItemsCount = customLayoutCategory.SubItemsCount;
                // The image is the first Unspecified image name, or empty when there is none.
                // Filters are cloned so the new node does not share the caller's object.
                toolsSourceInfo = new HierarchicalTreeItemsNodeSourceInfo(customLayoutCategory.LogicalLevel,
                    customLayoutCategory.LogicalChildren, customLayoutCategory.ID, brand, customLayoutCategorySubItemsCount, itemName,
                    customLayoutCategory.ImageTypeToName != null &&
                    customLayoutCategory.ImageTypeToName.ContainsKey(NodeImageType.Unspecified)
                        ? customLayoutCategory.ImageTypeToName[NodeImageType.Unspecified].FirstOrDefault()
                        : string.Empty, filters != null ? ((filters as ICloneable).Clone()) as IGroupedFilters : null, relatedToolItemId, relatedToolItemPort,
                    nameEnglish: nameItem.NameEnglish, secondaryName: nameItem.SecondaryName);
            }
            else if (item is ItemCategory)
            {
                var subItemsCount = (item as ItemCategory).SubItemsCount;
                toolsSourceInfo = new TreeItemsNodeSourceInfo(item.ID, brand, subItemsCount, itemName,
                    item.ImageTypeToName != null && item.ImageTypeToName.ContainsKey(NodeImageType.Unspecified)
                        ? item.ImageTypeToName[NodeImageType.Unspecified].FirstOrDefault()
                        : string.Empty, filters != null ? ((filters as ICloneable).Clone()) as IGroupedFilters : null,
                        relatedToolItemId, relatedToolItemPort, 
                        nameEnglish: nameItem.NameEnglish, 
                        secondaryName: nameItem.SecondaryName, 
                        itemSide: itemSourceInfoSide);
            }
            else if (item is ItemGroup)
            {
                // A subitem is marked best fit when the group's BestFitObjectIds contains its ID.
                // The mark is false when there is no group or no list.
                var toolItemInfos = (item as ItemGroup).SubItems.Select(
                    subItem => new ToolItemInfo(subItem.ID, item.ID, itemSourceInfoSide, relatedToolItemPort: 0, 
                    isBestFitItem: itemGroup?.BestFitObjectIds?.Contains(subItem.ID) ?? false)).ToList();
                var imageName = ToolsTreeDataProvider.FindImageName(item);
                var artworkImageName = ToolsTreeDataProvider.FindImageName(item, true);

                // Machine and workpiece sides get their related-item kinds with no filters.
                // Missing related ids and ports become 0.
                switch (itemSourceInfoSide)
                {
                    case AssemblyToolItemSide.MachineSide:
                        toolsSourceInfo = new RelatedItemsMachineSideSourceInfo(item.ID, brand,
                            toolItemInfos.Count, itemName, imageName, artworkImageName, toolItemInfos, null,
                            relatedToolItemId ?? 0, relatedToolItemPort ?? 0, imageTypeToNameDictionary: item.ImageTypeToName,
                            nameEnglish: nameItem.NameEnglish, secondaryName: nameItem.SecondaryName);
                        break;
                    case AssemblyToolItemSide.WorkpieceSide:
                        toolsSourceInfo = new RelatedItemsWorkpieceSideSourceInfo(item.ID, brand,
                            toolItemInfos.Count, itemName, imageName, artworkImageName, toolItemInfos, null,
                            relatedToolItemId ?? 0, relatedToolItemPort ?? 0, imageTypeToNameDictionary: item.ImageTypeToName,
                            nameEnglish: nameItem.NameEnglish, secondaryName: nameItem.SecondaryName);
                        break;
                    // Insert and assembly sides produce an entry only under a related insert-above
                    // parent, and the entry carries that parent's related group.
                    case AssemblyToolItemSide.InsertSide:
                    case AssemblyToolItemSide.AssemblySide:
                        var relatedInsertAboveItemSourceInfo = parentSourceInfo as IRelatedInsertAboveItemSourceInfo;
                        if (relatedInsertAboveItemSourceInfo != null)
                        {
                            toolsSourceInfo = new RelatedInsertAboveItemSourceInfo(relatedInsertAboveItemSourceInfo.RelatedItemGroup,
                                item.ID, brand,
                                toolItemInfos.Count, itemName, imageName, artworkImageName, toolItemInfos, null,
                                relatedToolItemId ?? 0, relatedToolItemPort ?? 0, imageTypeToNameDictionary: item.ImageTypeToName,
                                nameEnglish: nameItem.NameEnglish, secondaryName: nameItem.SecondaryName);
                        }
                        break;
                    // Any other side, including None, gets a plain items entry that holds the
                    // caller's filters without cloning.
                    default:
                        {
                            toolsSourceInfo = new ItemsSourceInfo(item.ID, brand,
                                toolItemInfos.Count, itemName, imageName, artworkImageName, toolItemInfos, filters,
                                imageTypeToName: item.ImageTypeToName, relatedToolItemId: relatedToolItemId,
                                 nameEnglish: nameItem.NameEnglish, secondaryName: nameItem.SecondaryName, itemSide: itemSourceInfoSide);
                        }
                        break;
                }
            }
            // The custom tool search flag is inherited from the parent, and is false when there is
            // no parent.
            if (toolsSourceInfo != null)
                toolsSourceInfo.IsForCustomToolSearch = parentSourceInfo?.IsForCustomToolSearch ?? false;

            return toolsSourceInfo;
        }

        /// <summary>
        /// While a level has exactly one child, the lookup moves down to that child, so chains of
        /// single children are skipped. Example: root → A (only child) → B, C returns B and C.
        /// </summary>
        private IToolsSourceInfoAndGroupedFilters GetTreeChildrenHelperRecursive(IToolsSourceInfo toolsSourceInfo, IGroupedFilters filters,
        Units selectedFilterUnit = Units.Inch, string alternativeName = null, long? relatedToolItemId = null,
        short? relatedToolItemPort = null, bool getChildrenRecursively = true, bool useSecondaryRootNode = false)
        {
            var toolsSourceInfoAndGroupedFilters = GetTreeChildrenHelper(toolsSourceInfo, filters, selectedFilterUnit,
                                                                         alternativeName, relatedToolItemId, relatedToolItemPort, useSecondaryRootNode);
            var toolsSourceInfoList = toolsSourceInfoAndGroupedFilters.ToolsSourceInfos.ToList();

            if (getChildrenRecursively)
            {
                // Related item sources are never descended, so their single child is returned as
                // is.
                if (!(toolsSourceInfo is IRelatedItemsSourceInfo))
                {
                    // The child must have a non-zero ID different from the current node, which
                    // stops endless recursion on a node that lists itself.
                    if (toolsSourceInfoList.Count() == 1 && toolsSourceInfoList.First().NodeId != 0 && toolsSourceInfoList.First().NodeId != toolsSourceInfo.NodeId)
                    {
                        var childSourceInfo = toolsSourceInfoList.First();

                        // The recursive call drops the related port and falls back to the defaults
                        // for recursion and the secondary root node.
                        toolsSourceInfoAndGroupedFilters = GetTreeChildrenHelperRecursive(childSourceInfo, filters, selectedFilterUnit, alternativeName, relatedToolItemId, null);
                        // When the only child has no children, that child is returned with the
                        // child's own filter groups. Example: root → A (only child) → nothing
                        // returns [A].
                        if (!toolsSourceInfoAndGroupedFilters.ToolsSourceInfos.Any())
                        {
                            return new ToolsSourceInfoAndGroupedFilters(new List<IToolsSourceInfo> { childSourceInfo },
                                                    toolsSourceInfoAndGroupedFilters.GroupedFilters);
                        }
                    }
                }
            }

            return toolsSourceInfoAndGroupedFilters;
        }

        /// <summary>
        /// Turns a source into a product client query. It chooses the item to expand, the brand,
        /// whether the filters still apply, the item type and the side reported through the out
        /// parameter.
        /// </summary>
        private Dictionary<IRelatedItemsGroupKey, IToolItemGroup> GetTreeChildrenGroups(ISourceInfo toolsSourceInfo, 
            IGroupedFilters filters, out AssemblyToolItemSide itemSourceInfoSide, 
            Units selectedFilterUnit, long? relatedToolItemId = null, 
            short? relatedToolItemPort = null, bool useSecondaryRootNode = false)
        {
            // A terminal source is queried as a group and a non-zero node as a category. Node 0
            // leaves the item null, which stands for the top level.
            ItemBase item = null; 
            if (toolsSourceInfo.IsTerminalNode)
            {
                item = new ItemGroup(null, toolsSourceInfo.NodeId);
            }
            else if (toolsSourceInfo.NodeId != 0)
            {
                item = new ItemCategory(null, toolsSourceInfo.NodeId);
            }

            // The brand defaults to the current application brand, and a source's own brand is
            // used only when it is not None.
            var brand = AppSettings.CurrentBrand;
            var checkBrandFeatures = false;
            var toolSourceInfoAsToolsSourceInfo = toolsSourceInfo as IToolsSourceInfo;

            if (toolSourceInfoAsToolsSourceInfo != null)
            {
                brand = toolSourceInfoAsToolsSourceInfo.Brand;
                brand = brand != Brand.None ? brand : AppSettings.CurrentBrand;
                checkBrandFeatures = toolSourceInfoAsToolsSourceInfo.CanEditFilters;
            }

            // Filters are cleared at the top level or at the root node for this side and brand,
            // unless the source can edit filters.
            var clearFilter = (item == null || item.ID == ToolSelectionClient.GetRootNodeId((toolsSourceInfo as ITreeItemsNodeSourceInfo)?.ToolItemSide ?? AssemblyToolItemSide.None, brand)) &&
                              !checkBrandFeatures;

            // A custom tool search keeps its filters even at the root. Sources that are not
            // IToolsSourceInfo follow clearFilter alone.
            if (toolSourceInfoAsToolsSourceInfo != null)
            {
                if (toolSourceInfoAsToolsSourceInfo.IsForCustomToolSearch == false)
                {
                    if (clearFilter)
                    {
                        filters = null;
                    }
                }
            }
            else
            {
                if (clearFilter)
                {
                    filters = null;
                }
            }

            // Side-associated item sources switch the search to machine or workpiece connectable
            // tools. Tree node sources only pass their side on.
            var itemType = ItemType.ManufacturerTool;

            itemSourceInfoSide = AssemblyToolItemSide.None;
            
            if (toolsSourceInfo is IItemsSourceInfo itemsSourceInfo && itemsSourceInfo.HasSideAssociated)
            {
                if (itemsSourceInfo.IsMachineSideRelated)
                {
                    itemType = ItemType.MachineConnectableTool;

                    itemSourceInfoSide = AssemblyToolItemSide.MachineSide;
                }
                else
                {
                    itemType = ItemType.WorkpieceConnectableTool;

                    itemSourceInfoSide = AssemblyToolItemSide.WorkpieceSide;
                }
            }
            else if (toolsSourceInfo is ITreeItemsNodeSourceInfo treeItemsNodeSourceInfo)
            {
                itemSourceInfoSide = treeItemsNodeSourceInfo.ToolItemSide;
            }

            // The source's item group and the source itself are passed through, along with the
            // related id and port.
            return ToolProductClient.FindItems(item, brand, AppSettings, filters, itemType, selectedFilterUnit, relatedToolItemId,
                relatedToolItemPort, (toolsSourceInfo as IItemsSourceInfo)?.ItemGroup, toolsSourceInfo, useSecondaryRootNode);
        }

        /// <summary>
        /// Builds the breadcrumb pages from the root down to the node. A 0 id becomes a root page,
        /// and each other id is found among the children of the last ancestor that was found.
        /// Example: ids [0, 10, 20] give the root, then 10 listed under node 0, then 20 listed
        /// under 10.
        /// </summary>
        public virtual IList<IHistoryPage> PopulateHistoryForToolItem(IBrandedNodeId nodeId, IToolItem toolItem, bool skipIfTheOnlyChild = true,
            IToolSourceInfoAdditionalInfo toolSourceInfoAdditionalInfo = null, bool getSecondaryRootNode = false)
        {
            IList<IHistoryPage> history = new List<IHistoryPage>();

            var ids = ToolProductClient.GetParentHierarchyFlatList(nodeId, skipIfTheOnlyChild);
            var selectedItemId = toolItem?.Info.Id;

            // Starts at 0 so that the first lookup below the root lists the top level.
            long prevId = 0;

            foreach (var parentId in ids)
            {
                if (parentId.Id == 0)
                {
                    // The root id and the root-page feature flag come from the selection client
                    // held by ApplicationObjectsProvider, not from the base class's client.
                    var toolSelectionClient = ApplicationObjectsProvider.Instance.Get<IToolSelectionClient>();

                    long id = toolSelectionClient.GetRootNodeId(nodeId.Brand, getSecondaryRootNode);

                    var canShowFiltersOnRootPage = toolSelectionClient.BrandCatalogsManager.GetAvailableFeatures(nodeId.Brand)
                        .CanShowFiltersOnRootPage;

                    // When additional info is given, it supplies the root page's name and side.
                    history.Add(toolSourceInfoAdditionalInfo != null ?
                        new TreeItemsRootNodeSourceInfo(nodeId.Brand, selectedItemId, 
                        id, canShowFiltersOnRootPage, toolSourceInfoAdditionalInfo.RootNodeName, itemSide: toolSourceInfoAdditionalInfo.ToolItemSide) 
                        : new TreeItemsRootNodeSourceInfo(nodeId.Brand, selectedItemId, 
                        id, canShowFiltersOnRootPage));
                }
                else
                {
                    var treeItemsSourceInfo = toolSourceInfoAdditionalInfo != null ?
                        new TreeItemsNodeSourceInfo(prevId, nodeId.Brand, selectedItemId, itemSide: toolSourceInfoAdditionalInfo.ToolItemSide) : 
                        new TreeItemsNodeSourceInfo(prevId, nodeId.Brand, selectedItemId);

                    // Children are listed without filters. The recursion flag follows
                    // skipIfTheOnlyChild, so collapsed single-child levels line up with the flat
                    // hierarchy list.
                    var childSources = GetTreeChildren(treeItemsSourceInfo, null, fromToolItemId: selectedItemId,
                        getChildrenRecursively: skipIfTheOnlyChild, useSecondaryRootNode: getSecondaryRootNode).ToolsSourceInfos;
                    var child = childSources.FirstOrDefault(sourceInfo => sourceInfo.NodeId == parentId.Id);

                    // An ancestor missing from its parent's children is left out, and prevId keeps
                    // the older parent for the next level.
                    if (child != null)
                    {
                        history.Add(child);
                        prevId = parentId.Id;
                    }
                }
            }

            return history;
        }

        public long? FindTreeNodeIdByName(IToolsSourceInfo toolSourceInfo)
        {
            // Returns the ID of the node the client finds for the source.
            return ToolProductClient.FindTreeNode(toolSourceInfo).ID;
        }

        public long? FindTreeNodeIdByUniqueName(IToolsSourceInfo toolSourceInfo)
        {
            return ToolProductClient.FindTreeNodeByUniqueName(toolSourceInfo).ID;
        }

        public bool IsTreeItemNew(Brand brand, long nodeId)
        {
            return _newToolNodeCache.IsNew(brand, nodeId);
        }

        /// <summary>
        /// The list is passed by ref, so the cache can hand back a different list to the caller.
        /// </summary>
        public bool IsToolItemPreferred(Brand brand, long objectId, ref List<IPreferredItemLocation> preferredItemLocations)
        {
            return _preferredToolItemCache.IsPreferredToolItem(brand, objectId, ref preferredItemLocations);
        }

        public IList<long> GetParentNodeIds(long toolItemObjectId, Brand brand)
        {
            // Delegates to the client with the application settings.
            return ToolProductClient.GetParentNodeIdsForToolItem(toolItemObjectId, brand, AppSettings);
        }

        public ICustomerPartNumbersForDisplayOnly GetCustomerPartNumbersForDisplayOnly(List<long> objectIds)
        {
            // Delegates to the client with the application settings.
            return ToolProductClient.GetCustomerPartNumbersForDisplayOnly(objectIds, AppSettings);
        }
       
        /// <summary>
        /// Keeps the order of the entries. Non-terminal entries pass through unchanged, and
        /// terminal ones become leaves whose side, group info and custom search flag come from the
        /// parent source, not from the entry itself.
        /// </summary>
        private static IList<IToolsSourceInfo> ConvertLeavesToTerminalNodes(IToolsSourceInfo toolsSourceInfo, IGroupedFilters filters,
                                                                            long? fromToolItemId, short? fromToolItemPort, IEnumerable<IToolsSourceInfo> toolsSourceInfoList)
        {
            IList<IToolsSourceInfo> toolsSourceInfos = new List<IToolsSourceInfo>();
            foreach (var newToolsSourceInfoItem in toolsSourceInfoList)
            {
                if (newToolsSourceInfoItem.IsTerminalNode)
                {
                    var itemSourceInfoSide = AssemblyToolItemSide.None;
                    var itemsSourceInfo = toolsSourceInfo as IItemsSourceInfo;
                    var treeItemsNodeSourceInfo = toolsSourceInfo as ITreeItemsNodeSourceInfo;
                    // An items source with an associated side maps to machine or workpiece side,
                    // and one without maps to None. A tree node source passes its own side.
                    if (itemsSourceInfo != null)
                    {
                        if (itemsSourceInfo.HasSideAssociated)
                        {
                            itemSourceInfoSide = itemsSourceInfo.IsMachineSideRelated ? AssemblyToolItemSide.MachineSide : AssemblyToolItemSide.WorkpieceSide;
                        }
                        else
                        {
                            itemSourceInfoSide = itemsSourceInfo.HasSideAssociated ?
                                itemsSourceInfo.IsMachineSideRelated ? AssemblyToolItemSide.MachineSide : AssemblyToolItemSide.WorkpieceSide : AssemblyToolItemSide.None;
                        }
                    }
                    else if (treeItemsNodeSourceInfo != null)
                    {
                        itemSourceInfoSide = treeItemsNodeSourceInfo.ToolItemSide;
                    }


                    // Each leaf gets its own clone of the filters together with the caller's
                    // from-item id and port.
                    var leafSourceInfo = new TreeItemsLeafSourceInfo(newToolsSourceInfoItem.NodeId, newToolsSourceInfoItem.Brand,
                        newToolsSourceInfoItem.Name, newToolsSourceInfoItem.ImageName, newToolsSourceInfoItem.ArtworkImageName,
                        newToolsSourceInfoItem.ToolItemsList, itemSourceInfoSide, (filters as ICloneable)?.Clone() as IGroupedFilters, fromToolItemId, fromToolItemPort,
                        newToolsSourceInfoItem.ImageTypeToNameDictionary, nameEnglish: newToolsSourceInfoItem.NameEnglish, 
                        secondaryName: newToolsSourceInfoItem.SecondaryName);
                    // Only an items-source parent carries related-group info for its leaves.
                    if (itemsSourceInfo != null)
                    {
                        leafSourceInfo.RelatedItemsGroupInfo = itemsSourceInfo.RelatedItemsGroupInfo;
                    }
                    leafSourceInfo.IsForCustomToolSearch = toolsSourceInfo.IsForCustomToolSearch;

                    toolsSourceInfos.Add(leafSourceInfo);
                }
                else
                {
                    toolsSourceInfos.Add(newToolsSourceInfoItem);
                }
            }

            return toolsSourceInfos;
        }

        #endregion Public Methods
    }
}
