/*
 * Adapts a set of remote service clients into the tool-tree operations the API layer needs: image
 * lookup, property and filter queries, replacement and related-item searches, connectable-item
 * insertion, quick search, model files and assembly trees. Most service calls carry the
 * application settings held since construction. Filter-driven calls first run
 * ExtractFilterRequestParameters to turn a source-info object into node, side, port, unit and item
 * arguments, then pass them to the product client. Related-item lookups return key-to-group maps
 * that CreateRelatedItemsGroupsFromKeyMap turns into RelatedItemsGroup objects, which
 * GroupRelatedItemsByType then merges across brands. Assembly trees are rebuilt recursively from
 * flat item lists and parent-child links by PopulateToolItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.API.ModelVisualization;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.ClientRemote;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.DataContractsInterface.Models;
using MiviNor.DataContractsInterface.QuickSearch;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.ProductTree;
using Enum = MiviNor.Enumerations.Enum;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.API.Provider
{
    public class ToolsTreeDataProvider : IToolsTreeDataProvider
    {
        /// <summary>
        /// Shared settings instance handed to most client calls below, and also to the model store
        /// built in the constructor.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Created in the constructor from the assembly client and settings rather than injected;
        /// GetAssemblyModel and GetAssemblyModelPath both go through this one instance.
        /// </summary>
        private readonly IModelStore _modelStore;
        /// <summary>
        /// The client fields are assigned only in the constructor and are not reassigned anywhere
        /// in this class.
        /// </summary>
        IToolSelectionClient _toolClient;
        IToolProductServiceClientWrapper _toolProductClient;
        IFileServiceClientWrapper _fileClient;
        IToolAssemblyClientWrapper _assemblyClient;
        IJobServiceClientWrapper _jobClient;
        IToolLibraryServiceClient _toolLibClient;

        /// <summary>
        /// Numeric-id overload: forwards the id, rule-area flag and brand to the file client along
        /// with the shared settings.
        /// </summary>
        public string FindImageUri(int imageName, Enum.Brand brand, bool useRuleArea, DateTime? lastModifiedUtc)
        {
            return _fileClient.FileUri(_applicationSettings, imageName, useRuleArea, brand);
        }

        /// <summary>
        /// Name-based overload of the same lookup; no rule-area choice is passed here.
        /// </summary>
        public string FindImageUri(string imageName, Enum.Brand brand, DateTime? lastModifiedUtc = null)
        {
            return _fileClient.FileUri(_applicationSettings, imageName, brand);

        }

        /// <summary>
        /// Stores each dependency as given; the model store is the only collaborator built here,
        /// and it shares the same assembly client and settings instance as this provider.
        /// </summary>
        public ToolsTreeDataProvider( 
            IToolSelectionClient toolClient,
            IFileServiceClientWrapper fileClient,
            IToolProductServiceClientWrapper productClient, 
            IToolAssemblyClientWrapper assemblyClient,
            IJobServiceClientWrapper jobClient,
            IToolLibraryServiceClient toolLibClient,
            IApplicationSettings applicationSettings)
        {
            _toolClient = toolClient;
            _fileClient = fileClient;
            _toolProductClient = productClient;
            _assemblyClient = assemblyClient;
            _jobClient = jobClient;
            _toolLibClient = toolLibClient;
            _applicationSettings = applicationSettings;
            _modelStore = new ModelStore(assemblyClient, applicationSettings);
        }

        

        /// <summary>
        /// Picks one image path from an item's type-to-paths map. The preferred type is tried
        /// first, then medium, then raw, and the last path of the first list found is returned. A
        /// null item, a null map or no matching type gives string.Empty.
        /// </summary>
        public static string FindImageName(ItemBase item, bool artwork = false)
        {
            IList<string> imagePaths = null;
            if (item == null)
            {
                return string.Empty;
            }

            if (item.ImageTypeToName != null)
            {
                // Artwork requests start with the CAD list and other requests with the large list;
                // medium and raw are shared fallbacks, tried in that order. A key that is present
                // with a null list also falls through to the next type.
                item.ImageTypeToName.TryGetValue(artwork ? Constants.NodeImageType.cad : Constants.NodeImageType.large, out imagePaths);

                if (imagePaths == null)
                {
                    item.ImageTypeToName.TryGetValue(Constants.NodeImageType.medium, out imagePaths);
                }

                if (imagePaths == null)
                {
                    item.ImageTypeToName.TryGetValue(Constants.NodeImageType.raw, out imagePaths);
                }
            }

            if (imagePaths == null)
            {
                return string.Empty;
            }
            else
            { 
                // The last entry wins: with no large entry and medium = [m1, m2], the result is
                // m2. A matching but empty list gives null from LastOrDefault, not string.Empty,
                // so callers that test with IsNullOrEmpty see both cases alike.
                return imagePaths.LastOrDefault();
            }
        }

        /// <summary>
        /// Builds an ItemGroup for a tree leaf from its tool items and asks the product client for
        /// the group's properties. The leaf is also run through ExtractFilterRequestParameters so
        /// the request carries the same unit, item group, side and port that the filter calls use.
        /// </summary>
        public object GetToolItemProperties(Constants.Units unit,
                                             Enum.Brand brand, 
                                             ITreeItemsLeafSourceInfo searchTreeLeafData,
                                             IGroupedFilters filters,
                                             Constants.Units selectedFilterUnit,
                                             long? toolAssemblyId=null,
                                             bool includeInActiveCstSupport = true)
        {
            // Only items on the four listed sides are kept, and each becomes a bare ItemBase keyed
            // by its object id; items on any other side are not part of the property request.
            var group = new ItemGroup(searchTreeLeafData.Name, 
                                      searchTreeLeafData.NodeId, 
                                      searchTreeLeafData.ToolItemsList.Where(toolItemInfo => toolItemInfo.Side == Constants.AssemblyToolItemSide.WorkpieceSideMachineNeighbor
                                                                                                                  || toolItemInfo.Side == Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor
                                                                                                                  || toolItemInfo.Side == Constants.AssemblyToolItemSide.MachineSideItem
                                                                                                                  || toolItemInfo.Side == Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor)
                                                                                                        .Select(toolItemInfo => new ItemBase(toolItemInfo.ObjectId)).ToList(), 
                                      null);

            long? msPortNumber;
            AssemblyItemGroup itemGroup;
            Constants.AssemblyToolItemSide side;
            Constants.Units selectedUnit;
            short? delimitSeeThroughSearchResultToPort;
            long? reOrderSeeThroughToolItemNeighborsInRelationToToolItemOpt;
            List<long> toolItems;
            long? resetFromJobId;
            GroupedFilters lastFiltersUsed;

            // The out variables bind by position: msPortNumber receives the source's
            // FromToolItemId, delimitSeeThroughSearchResultToPort receives the extracted port, and
            // selectedUnit comes from the previous-filter and filter-list rules, not from the unit
            // parameter.
            var fromNodeOpt = ExtractFilterRequestParameters(searchTreeLeafData,
                                                             null, 
                                                             selectedFilterUnit, 
                                                             null, 
                                                             out msPortNumber, 
                                                             out itemGroup, 
                                                             out delimitSeeThroughSearchResultToPort, 
                                                             out side,
                                                             out lastFiltersUsed,
                                                             out reOrderSeeThroughToolItemNeighborsInRelationToToolItemOpt,
                                                             out selectedUnit,
                                                             out toolItems,
                                                             out resetFromJobId);

            // The flag passed after includeInActiveCstSupport's neighbour position, computed as
            // !group.SubItems.Any(), is true when the group has no sub-items, for example when no
            // leaf item was on one of the four kept sides.
            return _toolProductClient.FindProperties(
                group,
                brand,
                _applicationSettings,
                unit,
                !group.SubItems.Any(),
                includeInActiveCstSupport,
                filters,
                selectedUnit,
                toolAssemblyId,
                msPortNumber,
                itemGroup,
                side,
                delimitSeeThroughSearchResultToPort,
                null);
        }

        /// <summary>
        /// Direct pass-through to the product client; unlike most calls here, no application
        /// settings are supplied.
        /// </summary>
        public IList<IObjectPropertyValue> ListValuesForObjects(IPropertySpecList properties, IList<IBrandedNodeId> objectIds)
        {
            return _toolProductClient.ListValuesForObjects(properties, objectIds);
 
        }

        /// <summary>
        /// Callout properties for one tool item inside its parent node, always requested in the
        /// settings' current units rather than a caller-chosen unit, with no filters.
        /// </summary>
        public object GetCalloutProperties(long parentNodeObjectId, 
                                           long toolItemObjectId,
                                           Enum.Brand brand,
                                           bool includeInActiveCstSupport = true)
        {
            return _toolProductClient.FindProperties(
                parentNodeObjectId, 
                toolItemObjectId,
                brand,
                _applicationSettings,
                _applicationSettings.CurrentUnits,
                null,
                includeInActiveCstSupport);
        }

        /// <summary>
        /// Asks the product client for replacement candidates of one assembly tool item and
        /// regroups them per replacing module. Each module found in the tree becomes one
        /// TreeItemsLeafSourceInfo whose items are that module's candidates, tagged with a
        /// compatibility value. The two out flags report whether any connectable or non-connectable
        /// candidates exist at all.
        /// </summary>
        public IEnumerable<IToolsSourceInfo> FindToolReplacements(IReplacementItemSourceInfo replacementItemSourceInfo,
                                                                  out bool hasConnectable,
                                                                  out bool hasNonConnectable)
        {
            var output = new List<IToolsSourceInfo>();
            // Both flags start false so callers see false, and an empty list, when the map has no
            // replacements.
            hasConnectable = hasNonConnectable = false;
            var replacementMap = _toolProductClient.FindToolReplacements(replacementItemSourceInfo, _applicationSettings);
            
            if (replacementMap.HasReplacements())
            {
                // Connectable and non-connectable candidates are merged and reduced to distinct
                // parent module ids, so each module yields at most one output entry even when it
                // owns candidates in both lists.
                var replacingModulesObjectIds = replacementMap.ConnectableReplacements.Union(replacementMap.NonConnectableReplacements).Select(tr => tr.ParentObjId).Distinct().ToList();
                hasConnectable = replacementMap.HasConnectables();
                hasNonConnectable = replacementMap.HasNonConnectables();
                foreach (var replacingModuleObjId in replacingModulesObjectIds)
                {
                    // The brand always comes from the item being replaced, so tree nodes and
                    // images are looked up in that brand's catalogue.
                    var brand = replacementItemSourceInfo.ReplacingAssemblyToolItemId.Brand;
                    var replacingModuleTreeNode = _toolProductClient.FindTreeNode(new BrandedItem(replacingModuleObjId, brand));
                    // A module with no tree node is skipped, and its candidates are dropped from
                    // the output, although they still count towards the out flags.
                    if (replacingModuleTreeNode != null)
                    {
                        var replacementToolItemObjectIds = replacementMap.ConnectableReplacements.Union(replacementMap.NonConnectableReplacements).Where( tr => tr.ParentObjId == replacingModuleObjId).Select(tr => tr.ObjectId).ToList();
                        var toolItemsForThisModule = new List<IToolItemInfoExtended>();
                        foreach (var toolItemId in replacementToolItemObjectIds)
                        {
                            // Connectable is checked first, so an item reported in both lists is
                            // marked Compatible; an item in neither is Unknown.
                            var compatibility = replacementMap.ItemIsConnectable(toolItemId) ? Constants.ToolReplaceCompatibility.Compatible :
                                                replacementMap.ItemIsNotConnectable(toolItemId) ? Constants.ToolReplaceCompatibility.NotCompatible :
                                                Constants.ToolReplaceCompatibility.Unknown;

                            var tii = new ReplacingToolItemInfo(toolItemId,
                                                                replacingModuleObjId, 
                                                                replacementItemSourceInfo.AssemblyToolItemSide, 
                                                                String.Empty, 
                                                                String.Empty, 
                                                                replacementItemSourceInfo.AssemblyToolItemPort,
                                                                compatibility);
                            toolItemsForThisModule.Add(tii);
                        }

                        // Every leaf takes side, port and filters from the request. The two
                        // FindImageName calls each perform a further tree-node lookup, one for the
                        // normal image and one for artwork.
                        var tliwm = new TreeItemsLeafSourceInfo(
                                        replacingModuleTreeNode.ID,
                                        brand,
                                        replacingModuleTreeNode.ExtendedNodeName, 
                                        FindImageName(replacingModuleTreeNode.ID, brand),
                                        FindImageName(replacingModuleTreeNode.ID, brand, true),
                                        toolItemsForThisModule,
                                        replacementItemSourceInfo.AssemblyToolItemSide, 
                                        replacementItemSourceInfo.Filters, null, null, 
                                        replacingModuleTreeNode.ImageTypeToId, 
                                        false, 
                                        replacingModuleTreeNode.NodeNameEnglish,
                                        replacingModuleTreeNode.SecondaryNodeName);
                        output.Add(tliwm);
                    }   
                }
            }
            return output;
        }

        /// <summary>
        /// Gathers related-item groups for a whole assembly: workpiece-side neighbour groups for
        /// every item with an open workpiece-side port, plus machine-side neighbour groups for the
        /// root when it has no machine-side neighbour and its machine-side port is open. Both
        /// lookups run as parallel tasks.
        /// </summary>
        public IList<IRelatedItemsGroup> FindAllTreeRelatedGroups(IToolItem baseItemNode,
                                                                  IGroupedFilters filters,
                                                                  long? replacingAssemblyToolItemIdOpt,
                                                                  Constants.FilterMergeMode filterMergeMode,
                                                                  AssemblyItemGroup? assemblyItemGroup)
        {
            var retVal = new List<IRelatedItemsGroup>();
            // A null root yields an empty list before any service call is made.
            if (baseItemNode == null)
            { 
                return retVal;
            }

            var toolItems = new List<IToolItem>();
            // Flattens the tree depth-first, so every item reachable through workpiece-side
            // neighbours is considered, not just the root.
            CreateFlattedTreeViewOfAssembly(baseItemNode, toolItems);
            // Despite its name, this task collects workpiece-side neighbour groups, one
            // GetRelatedGroups call per item whose workpiece-side port is open, with the
            // see-through limit switched on.
            var taskMachCh = new Task<IList<IRelatedItemsGroup>>(() =>
            {
                return toolItems.Where(ti => ti.Info.IsWpsOpen).SelectMany(ti=> GetRelatedGroups(ti,
                                                                                                                                Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor,
                                                                                                                                filters,
                                                                                                                                true,
                                                                                                                                assemblyItemGroup,
                                                                                                                                replacingAssemblyToolItemIdOpt,
                                                                                                                                filterMergeMode
                        )).ToList();
            });

            // This task collects the root's machine-side neighbour groups; it returns an empty
            // list when the root already has a machine-side neighbour or its machine-side port is
            // closed.
            var taskWpsCh = new Task<IList<IRelatedItemsGroup>>(() =>
            {
                if (baseItemNode.MachineSideToolItemNeighbor == null && ((IToolItemInfo)baseItemNode.Info).IsMsOpen)
                {
                    return GetRelatedGroups(baseItemNode,
                                            Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor,
                                            filters,
                                            true,
                                            assemblyItemGroup,
                                            replacingAssemblyToolItemIdOpt,
                                            filterMergeMode);
                }
                return new List<IRelatedItemsGroup>();
            });

            // Both tasks are started before waiting so the two remote lookups overlap.
            taskMachCh.Start();
            taskWpsCh.Start();
            IList<IRelatedItemsGroup> wpsGroups = new List<IRelatedItemsGroup>();
            IList<IRelatedItemsGroup> machGroups = new List<IRelatedItemsGroup>();
            // If either task throws, WaitAll raises an AggregateException before the results are
            // read, so both lists stay empty and the method returns an empty list instead of
            // throwing.
            try
            {
                Task.WaitAll(taskMachCh, taskWpsCh);
                wpsGroups = taskMachCh.Result;
                machGroups = taskWpsCh.Result;
            }
            catch (AggregateException)
            {
            }
            // Workpiece-side groups are always listed before machine-side groups.
            retVal.AddRange(wpsGroups);
            retVal.AddRange(machGroups);
            return retVal;
        }

        

        /// <summary>
        /// Asks the job service which items can be inserted between a machine-side and a
        /// workpiece-side assembly item and converts the answer into related-item groups merged
        /// across brands. Both items must be non-null, as their Info is read unconditionally, and
        /// the brand comes from the machine-side item.
        /// </summary>
        public IList<IRelatedItemsGroup> GetConnectableItemsInformationForInserting(
            IToolItem msAssemblyToolItem,
            IToolItem wpsAssemblyToolItem,
            IGroupedFilters filter,
            Constants.FilterMergeMode filterMergeMode = Constants.FilterMergeMode.ViewAuto,
            Constants.Units selectedFilterUnit = Constants.Units.Any,
            AssemblyItemGroup? assemblyItemGroupOpt =null,
            List<MiviNor.Interface.IMyWorkshopFilterInfo> myWorkshopSelectedFilters = null)
        {
            var toolLibraryTypes = null as List<MiviNor.Enumerations.User.ToolLibraryType>;
            var toolLibraryIds = null as List<int>;
            // Workshop filters are split in two: entries of type SpecificLibrary contribute their
            // library ids, all other entries contribute their library type. Without workshop
            // filters both lists stay null.
            if (myWorkshopSelectedFilters != null)
            {
                toolLibraryTypes = myWorkshopSelectedFilters.Where(x => x.ToolLibraryType != MiviNor.Enumerations.User.ToolLibraryType.SpecificLibrary).Select(x => x.ToolLibraryType).ToList();
                toolLibraryIds = myWorkshopSelectedFilters.Where(x => x.ToolLibraryType == MiviNor.Enumerations.User.ToolLibraryType.SpecificLibrary).Select(x => x.Id).ToList();
            }

            // The null-conditional ToList hands the service fresh copies of the lists, or null
            // when no workshop filters were given.
            var connectableItemsGroups = _jobClient.GetConnectableItemsInformationForInserting(
                                                msAssemblyToolItem.Info.Id, 
                                                wpsAssemblyToolItem.Info.Id, 
                                                filter, 
                                                msAssemblyToolItem.Info.Brand, 
                                                _applicationSettings,
                                                filterMergeMode,
                                                selectedFilterUnit,
                                                assemblyItemGroupOpt,
                                                toolLibraryTypes?.ToList(),
                                                toolLibraryIds?.ToList());
            IList<IRelatedItemsGroup> retVal = new List<IRelatedItemsGroup>();
            if (connectableItemsGroups != null && connectableItemsGroups.ConnectableItems.AnyOpt())
            {

                var groups = _toolProductClient.BuildRelateItemsMapsFromGroupToItemsMap(msAssemblyToolItem.Info.Brand, connectableItemsGroups.ConnectableItems);

                // Groups are built with the workpiece-side item as the assembly item and the
                // machine-side item as the machine-side reference, all on the
                // WorkpieceSideMachineNeighbor side.
                retVal = CreateRelatedItemsGroupsFromKeyMap(groups, Constants.AssemblyToolItemSide.WorkpieceSideMachineNeighbor, wpsAssemblyToolItem, msAssemblyToolItem);

                retVal = GroupRelatedItemsByType(wpsAssemblyToolItem, retVal, msAssemblyToolItem);
            }

            return retVal;
        }

        /// <summary>
        /// Rebuilds related-item groups from connectable-item answers that were fetched earlier,
        /// keyed by assembly tool item id. Workpiece-side answers are attached to the item with
        /// that id, machine-side answers to the base node, and each batch is merged across brands
        /// before being appended.
        /// </summary>
        public IList<IRelatedItemsGroup> ExtractAllTreeRelatedGroups(IToolItem baseItemNode,
                                                                     Dictionary<long, IConnectableItemsGroupInformation> workpieceItemsGroups,
                                                                     Dictionary<long, IConnectableItemsGroupInformation> machineItemsGroups)
        {
            var toolItems = new List<IToolItem>();
            CreateFlattedTreeViewOfAssembly(baseItemNode, toolItems);
            // ToDictionary throws if two items in the flattened tree share an Id.
            var toolItemsDictionary = toolItems.ToDictionary(p => p.Info.Id, p => p);
            var machCh = new List<IRelatedItemsGroup>();
            foreach (var key in workpieceItemsGroups.Keys)
            {
                var groups = _toolProductClient.BuildRelateItemsMapsFromGroupToItemsMap(baseItemNode.Info.Brand, workpieceItemsGroups[key].ConnectableItems);
                // Every key in the workpiece dictionary must be an item in the flattened tree,
                // otherwise the indexer throws KeyNotFoundException.
                var relatedItemsGroups = CreateRelatedItemsGroupsFromKeyMap(groups, Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor, toolItemsDictionary[key]);
                machCh.AddRange(GroupRelatedItemsByType(baseItemNode, relatedItemsGroups));
            }

            foreach (var key in machineItemsGroups.Keys)
            {
                var groups = _toolProductClient.BuildRelateItemsMapsFromGroupToItemsMap(baseItemNode.Info.Brand, machineItemsGroups[key].ConnectableItems);
                // The machine-side key is used only to read its answer; the groups themselves are
                // always attached to the base node.
                var relatedItemsGroups = CreateRelatedItemsGroupsFromKeyMap(groups, 
                                                                            Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor, 
                                                                            baseItemNode);
                machCh.AddRange(GroupRelatedItemsByType(baseItemNode, relatedItemsGroups));
            }
            return machCh;
        }

        /// <summary>
        /// Merges groups that share an ItemGroup category across brands. Inside a category each
        /// group is linked to the other-brand groups and itself. If some groups match the base
        /// item's brand only those are returned; otherwise one placeholder stands in for the whole
        /// category.
        /// </summary>
        private IList<IRelatedItemsGroup> GroupRelatedItemsByType(IToolItem baseItemNode, IList<IRelatedItemsGroup> relatedItemsGroups, IToolItem msAssemblyToolItem = null)
        {
            var retVal = new List<IRelatedItemsGroup>();
            var grouped = relatedItemsGroups.GroupBy(r => r.ItemGroup).ToDictionary(r => r.Key, r => r.ToList());

            foreach (var group in grouped)
            {
                foreach (var relatedItemsGroup in group.Value)
                {
                    // The list holds the other-brand groups first, with the group itself appended
                    // last; same-brand siblings are not included.
                    relatedItemsGroup.MatchingRelatedGroups = group.Value.Where(rg => rg.Brand != relatedItemsGroup.Brand).ToList();
                    relatedItemsGroup.MatchingRelatedGroups.Add(relatedItemsGroup);
                }

                // Example: a category with groups of brands A and B and a base item of brand A
                // returns just the A group, whose matches are [B, A].
                var matchingGroup = group.Value.Where(rg => rg.Brand == baseItemNode.Info.Brand).ToList();

                if (matchingGroup.AnyOpt())
                {
                    retVal.AddRange(matchingGroup);
                }
                else
                {
                    // No group matches the base brand, so a placeholder copies ids, name, side,
                    // category and port from the first group, leaves images, items and filters
                    // null, sets both brands to unknown and links all groups of the category as
                    // matches.
                    var toolItemId = group.Value[0].ToolItemId;
                    var relatedAssemblyItemId = group.Value[0].RelatedAssemblyItemId;
                    var name = group.Value[0].Name;
                    var side = group.Value[0].Side;
                    var itemGroup = group.Value[0].ItemGroup;
                    var portNumber = group.Value[0].PortNumber;
                    var rri = new RelatedItemsGroup(toolItemId,
                                                        relatedAssemblyItemId,
                                                        name,
                                                        null,
                                                        null,
                                                        side,
                                                        itemGroup,
                                                        portNumber,
                                                        null,
                                                        null,
                                                        msAssemblyToolItem?.Info.Id,
                                                        null,
                                                        0,
                                                        Enum.Brand.unknown,
                                                        Enum.Brand.unknown);
                    rri.MatchingRelatedGroups = group.Value;
                    retVal.Add(rri);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Queries one assembly item's related items on the given side and converts the resulting
        /// key map into RelatedItemsGroup objects attached to that item.
        /// </summary>
        public IList<IRelatedItemsGroup> GetRelatedGroups(IToolItem assemblyToolItem, 
                                                          Constants.AssemblyToolItemSide side,
                                                          IGroupedFilters filters,
                                                          bool limitQueryStringToSeeThroughs,
                                                          AssemblyItemGroup? assemblyItemGroupOpt,
                                                          long? replacingAssemblyToolItemIdOpt,
                                                          Constants.FilterMergeMode filterMergeMode
            )
        {
            // The side picks the kind of item searched for: machine-side neighbours map to
            // ModuleTerminal, workpiece-side neighbours to Module, and every other side keeps
            // Terminal.
            var itemType = Constants.ItemType.Terminal;
            switch (side)
            {
                case Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor:
                    itemType = Constants.ItemType.ModuleTerminal;
                    break;
                case Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor:
                    itemType = Constants.ItemType.Module;
                    break;
            }

            var groups = _toolProductClient.FindRelatedItems(assemblyToolItem.Info.Id,
                                                             assemblyToolItem.Info.Brand,
                                                             filters,
                                                             _applicationSettings, 
                                                             itemType,
                                                             filterMergeMode,
                                                             limitQueryStringToSeeThroughs,
                                                             assemblyItemGroupOpt,
                                                             replacingAssemblyToolItemIdOpt);

            return CreateRelatedItemsGroupsFromKeyMap(groups, side, assemblyToolItem);

        }

        /// <summary>
        /// Turns a key-to-group map into RelatedItemsGroup objects. A null or empty map gives an
        /// empty list, and groups whose tools produce no item info are dropped.
        /// </summary>
        public IList<IRelatedItemsGroup> CreateRelatedItemsGroupsFromKeyMap(
            Dictionary<IRelatedItemsGroupKey, IToolItemGroup> groups,
            Constants.AssemblyToolItemSide side, 
            IToolItem assemblyToolItem,
            IToolItem machineSideToolItem = null)
        {
            if (groups == null || !groups.Any())
            {
                return new List<IRelatedItemsGroup>();
            }

            // One GroupItem per key; each carries the requesting item's Id so the created
            // ToolItemInfo records point back to it.
            var groupItems = (from key in groups.Keys
                                                          select new GroupItem(key,
                                                                               groups[key], 
                                                                               side, 
                                                                               assemblyToolItem.Info.Id)).ToList();

            // ToolItemsInfo is a deferred query, so Any() and the later conversion each enumerate
            // it and build fresh ToolItemInfo objects.
            return groupItems.Where(groupItem => groupItem.ToolItemsInfo.Any()).Select(groupItem => CreateRelatedItemsGroup(groupItem, assemblyToolItem, side, machineSideToolItem)).ToList();
        }

        /// <summary>
        /// Maps one GroupItem to a RelatedItemsGroup, taking names, category, port and brand from
        /// the key and identity and brand from the assembly item.
        /// </summary>
        private IRelatedItemsGroup CreateRelatedItemsGroup(GroupItem groupItem, IToolItem assemblyToolItem, Constants.AssemblyToolItemSide side, IToolItem machineSideToolItem = null)
        {
            // The group's image is taken from the first tool that has any image name; with no such
            // tool, tool is null and both image names become string.Empty.
            var tool = groupItem.ItemGroup.Tools.FirstOrDefault(toolItem => !string.IsNullOrEmpty(FindImageName(toolItem)));
            // ObjectId and Id of the assembly item are passed separately, as the tool item id and
            // the related assembly item id.
            var toolItemId = assemblyToolItem.Info.ObjectId;
            var relatedAssemblyItemId = assemblyToolItem.Info.Id;
            var name = groupItem.Key.GroupDescription;
            var imageName = FindImageName(tool);
            var imageArtwork = FindImageName(tool, true);
            var relatedItemSide = side;
            // The key's numeric group id is cast to AssemblyItemGroup, so it must use that
            // enumeration's values.
            var groupId = groupItem.Key.GroupId;
            var portNumber = groupItem.Key.PortNumber;
            var relatedItems = groupItem.ToolItemsInfo;
            var filters = groupItem.Filters;
            // Null unless a machine-side item was supplied, as in the insert-between case.
            var toolItemIdOpt = machineSideToolItem?.Info.Id;
            var roup = groupItem.ItemGroup;
            var groupBrand = groupItem.Key.Brand;
            var asmBrand = assemblyToolItem.Info.Brand;
            return new RelatedItemsGroup(toolItemId,
                                          relatedAssemblyItemId,
                                          name,
                                          imageName, 
                                          imageArtwork, 
                                          relatedItemSide,
                                          (AssemblyItemGroup)groupId,
                                          portNumber,
                                          relatedItems,
                                          filters,
                                          toolItemIdOpt,
                                          roup,  
                                          0, 
                                          groupBrand,
                                          asmBrand
                                          );
        }

        /// <summary>
        /// Returns value counts for the single property of the previous filter, scoped the same way
        /// as GetFilters. A null source gives an empty list; previousFilter must be non-null
        /// because its property id is read before anything else.
        /// </summary>
        public IList<IUnitsBasedFilter> GetFilterValuesAndCounts(IFilterBase previousFilter, 
                                                                 IToolsSourceInfo toolsSourceInfo,
                                                                 long toolAssemblyId,
                                                                 bool ignoreCache = false)
        {
            if (toolsSourceInfo == null)
            {
                return new List<IUnitsBasedFilter>();
            }

            Constants.Units selectedFilterUnit;
            long? fromNodeOpt;
            AssemblyItemGroup itemGroup;
            Constants.AssemblyToolItemSide side;
            short? msPortToFilterOnOpt;


            var propsToFilter = new List<Constants.PropId>() { previousFilter.FilterPropertyId };

            long? reOrderSeeThroughToolItemNeighborsInRelationToToolItemOpt;


            // Bindings by position: fromNode receives the node id, fromNodeOpt the source's
            // FromToolItemId, msPortToFilterOnOpt the extracted port; the reorder and job values
            // are computed but not forwarded.
            var fromNode = ExtractFilterRequestParameters(toolsSourceInfo, 
                                                          previousFilter,
                                                          previousFilter.Units,
                                                          null,
                                                          out fromNodeOpt, 
                                                          out itemGroup, 
                                                          out msPortToFilterOnOpt, 
                                                          out side,
                                                          out GroupedFilters localLastPrevQueryFilters,
                                                          out reOrderSeeThroughToolItemNeighborsInRelationToToolItemOpt,
                                                          out selectedFilterUnit,
                                                          out List<long> toolItems,
                                                          out long? resetFromJobId);

            // The source's own filter list is copied with copyOnlyActiveOrPersistentFilters false,
            // so inactive filters are kept, unlike lastFiltersUsed built by the extraction helper.
            var unitsFilter = _toolProductClient.GetFilterValuesAndCounts(
                _applicationSettings,
                new GroupedFilters(toolsSourceInfo.FilterList, copyOnlyActiveOrPersistentFilters: false, compatibleUnit: selectedFilterUnit),
                selectedFilterUnit,
                fromNode,
                toolAssemblyId,
                fromNodeOpt,
                itemGroup,
                side,
                msPortToFilterOnOpt,
                toolItems,
                propsToFilter,
                ignoreCache);
            // When the client returns nothing the result is null, not an empty list as in the
            // null-source case.
            return unitsFilter != null ? unitsFilter.UnitsBasedFilterList : null;

        }

        /// <summary>
        /// Fetches the grouped filter information for a source, scoped by node, item group, side,
        /// port, tool items and job. A null source gives an empty GroupedFilters without a service
        /// call.
        /// </summary>
        public IGroupedFilters GetFilters(IToolsSourceInfo toolsSourceInfo, 
                                          Constants.Units filterUnit, 
                                          long? toolAssemblyId, 
                                          bool ignoreCache=false,
                                          bool isForCustomToolSearch = false,
                                          long? jobId = null)
        {
            if (toolsSourceInfo == null)
            {
                return new GroupedFilters();
            }

            long? fromNodeOpt;
            AssemblyItemGroup itemGroup;
            Constants.AssemblyToolItemSide side;
            short? delimitSeeThroughSearchResultToPort;
            long? reOrderSeeThroughToolItemNeighborsInRelationToToolItem;
            Constants.Units selectedFilterUnit;
            List<long> toolItems;
            long? resetFromJobId;

            // jobId is passed only here, so resetFromJobId can be non-null only for calls made
            // through this method.
            var fromNode = ExtractFilterRequestParameters(toolsSourceInfo,
                                                          null,
                                                          filterUnit,
                                                          jobId,
                                                          out fromNodeOpt, 
                                                          out itemGroup, 
                                                          out delimitSeeThroughSearchResultToPort, 
                                                          out side,
                                                          out GroupedFilters lastFiltersUsed,
                                                          out reOrderSeeThroughToolItemNeighborsInRelationToToolItem,
                                                          out selectedFilterUnit,
                                                          out toolItems,
                                                          out resetFromJobId);
            // Gives the caller's source an empty filter list when it had none; this happens after
            // extraction, so lastFiltersUsed was already built from the null list.
            if (toolsSourceInfo.FilterList == null)
            {
                toolsSourceInfo.FilterList = new GroupedFilters();
            }
            // The three trailing booleans after ignoreCache are positional flags passed as true,
            // false and the custom-search switch.
            return _toolProductClient.GetGroupedFiltersInformationExt(_applicationSettings, 
                                                                      lastFiltersUsed, 
                                                                      selectedFilterUnit,
                                                                      toolAssemblyId,
                                                                      fromNodeOpt, 
                                                                      itemGroup,
                                                                      side,
                                                                      delimitSeeThroughSearchResultToPort,
                                                                      resetFromJobId,
                                                                      reOrderSeeThroughToolItemNeighborsInRelationToToolItem,
                                                                      fromNode,
                                                                      toolItems,
                                                                      ignoreCache,
                                                                      true,
                                                                      false,
                                                                      isForCustomToolSearch);

            
        }

        #region QueryString filters

        /// <summary>
        /// Derives every scoping argument the product client needs from a source-info object. The
        /// return value is the node to search from, or null when the request names explicit items.
        /// The out values give the unit, side, port, target item group, item ids and the reset
        /// anchors for assembly item and job.
        /// </summary>
        private static long? ExtractFilterRequestParameters(IToolsSourceInfo toolsSourceInfo, 
                                           IFilterBase previousFilter, 
                                           Constants.Units filterUnit, 
                                           long? jobId, 
                                           out long? fromToolItemId, 
                                           out AssemblyItemGroup toAssemblyItemGroup, 
                                           out short? msPort,
                                           out Constants.AssemblyToolItemSide assemblyToolItemSide,
                                           out GroupedFilters lastFiltersUsed,
                                           out long? resetFromAssemblyToolItemId,
                                           out Constants.Units selectedFilterUnit,
                                           out List<long> toolItems,
                                           out long? resetFromJobId)
        {
            // Items are explicit when the source is a related-items or ranking-properties request,
            // or a tree leaf carrying related-group info.
            var itemsPresentInThisRequest = toolsSourceInfo is IRelatedItemsSourceInfo || toolsSourceInfo is IRankingPropertiesSourceInfo || (toolsSourceInfo as ITreeItemsLeafSourceInfo)?.RelatedItemsGroupInfo != null;

            // Node-based sources without explicit items use their NodeId; other sources without
            // explicit items use the parent node of their first tool item; sources with explicit
            // items return null.
            var fromNodeOpt = toolsSourceInfo.IsNodeBased && !itemsPresentInThisRequest ?
                    toolsSourceInfo.NodeId :
                    !itemsPresentInThisRequest ? toolsSourceInfo.ToolItemsList.Select(item => item.ParentNodeId).FirstOrDefault() :
                    (long?)null;

            // A previous filter with a concrete unit wins. Otherwise the filter list's unit is
            // used when the list exists and either has a known unit or holds filters; failing
            // that, the filterUnit argument. Example: no previous filter and an empty list with
            // unit Unknown gives filterUnit, while a non-empty list with unit Unknown gives
            // Unknown.
            if (previousFilter == null || previousFilter.Units == Constants.Units.Unknown || previousFilter.Units == Constants.Units.Any)
            {
                selectedFilterUnit = toolsSourceInfo.FilterList != null && (toolsSourceInfo.FilterList.Unit != Constants.Units.Unknown || toolsSourceInfo.FilterList.Any()) ? toolsSourceInfo.FilterList.Unit : filterUnit;
            }
            else
            {
                selectedFilterUnit = previousFilter.Units;
            }

            fromToolItemId = toolsSourceInfo.FromToolItemId;
            // A ranking request is unwrapped to the related-items request it wraps; if the wrapped
            // source is not a related-items request, the leaf branch or the default branch applies
            // instead.
            var relatedGroupSourceInfo = toolsSourceInfo as IRankingPropertiesSourceInfo != null ? (toolsSourceInfo as IRankingPropertiesSourceInfo).SourceInfo as IRelatedItemsSourceInfo : toolsSourceInfo as IRelatedItemsSourceInfo;
            var treeLeafSourceData = toolsSourceInfo as ITreeItemsLeafSourceInfo;
            if (relatedGroupSourceInfo != null)
            {
                // Machine-side related requests carry no port; workpiece-side ones keep the port
                // of the item they start from.
                toAssemblyItemGroup = relatedGroupSourceInfo.RelatedItemsGroupInfo.ItemGroup;
                
                if (relatedGroupSourceInfo.IsMachineSideRelated)
                {
                    
                    assemblyToolItemSide =Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor;
                    msPort = null;
                }
                else
                {
                    assemblyToolItemSide = Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor;
                    msPort = relatedGroupSourceInfo.FromToolItemPort;
                }
            }
            else if (treeLeafSourceData != null && treeLeafSourceData.RelatedItemsGroupInfo != null)
            {
                // Leaf requests keep their own side, and the port only when that side is not a
                // machine side.
                msPort = treeLeafSourceData.ToolItemSide.IsMachineSide() ? null : treeLeafSourceData.FromToolItemPort;
                toAssemblyItemGroup = treeLeafSourceData.RelatedItemsGroupInfo.ItemGroup;
                assemblyToolItemSide = treeLeafSourceData.ToolItemSide;
            }
            else
            {
                msPort = null;
                // With no related context the side is the out-of-range value -1 and the item group
                // is 0, which downstream code receives as is.
                assemblyToolItemSide = (Constants.AssemblyToolItemSide)(-1);
                toAssemblyItemGroup = (AssemblyItemGroup)0;
            }

            // The job reset applies only to a non-terminal source with no filters, and a job id of
            // 0 becomes null; a null job id stays null.
            resetFromJobId = (toolsSourceInfo.FilterList != null && toolsSourceInfo.FilterList.Count != 0) || toolsSourceInfo.IsTerminalNode ? null : jobId != 0 ? jobId : null;
            // Object ids are de-duplicated and sent only when the request names explicit items;
            // node-based requests pass null.
            toolItems = itemsPresentInThisRequest ? toolsSourceInfo.ToolItemsList.Select(item => item.ObjectId).Distinct().ToList() : null;
            // The assembly-item reset anchor is dropped for related-items requests and whenever
            // filters are present; otherwise it is the source's FromToolItemId.
            resetFromAssemblyToolItemId = (toolsSourceInfo is IRelatedItemsSourceInfo) ? null :
                (toolsSourceInfo.FilterList != null && toolsSourceInfo.FilterList.Any()) ? null :
                                                                           toolsSourceInfo.FromToolItemId;
            
            // The second argument, true here, is the one the other GroupedFilters call names
            // copyOnlyActiveOrPersistentFilters.
            lastFiltersUsed = new GroupedFilters(toolsSourceInfo.FilterList, true, selectedFilterUnit);
            return fromNodeOpt;
        }
        #endregion

        /// <summary>
        /// Pairs one related-items key with its tool group and flattens the group's tools into
        /// ToolItemInfo records tied to one assembly item and side.
        /// </summary>
        private class GroupItem
        {
            public GroupItem(IRelatedItemsGroupKey key, IToolItemGroup itemGroup, Constants.AssemblyToolItemSide side, long itemId)
            {
                Key = key;
                ItemGroup = itemGroup;
                // Only tools that are ItemGroup instances contribute; each sub-item becomes a
                // ToolItemInfo with the sub-item id, the tool's id as parent, the given side, the
                // value 1 and the assembly item id. The query is deferred and runs again on each
                // enumeration.
                ToolItemsInfo = itemGroup.Tools.OfType<ItemGroup>().SelectMany(tool => tool.SubItems.Select(subitem => new ToolItemInfo(subitem.ID, tool.ID, null, null, null, null, side, 1, itemId)));
                Filters = itemGroup.Filters;
            }

            public IRelatedItemsGroupKey Key { get; set; }

            public IEnumerable<ToolItemInfo> ToolItemsInfo { get; set; }

            public IGroupedFilters Filters { get; set; }

            public IToolItemGroup ItemGroup { get; private set; }

        }

        /// <summary>
        /// Name-based image fetch; the file client fills lastModifiedUtc and receives the optional
        /// If-Modified-Since time.
        /// </summary>
        public Stream GetImageStream(string imageName, Enum.Brand brand, out DateTime? lastModifiedUtc, DateTime? ifModifiedSinceUtc = null)
        {
            return _fileClient.FindImage(imageName, out lastModifiedUtc, _applicationSettings, brand, ifModifiedSinceUtc);
        }

        /// <summary>
        /// Id-based variant of the same fetch, with the rule-area flag forwarded as well.
        /// </summary>
        public Stream GetImageStream(int imageId, Enum.Brand brand, bool useRuleArea, out DateTime? lastModifiedUtc, DateTime? ifModifiedSinceUtc = null)
        {
            return _fileClient.FindFile(imageId, _applicationSettings, out lastModifiedUtc, brand, useRuleArea, ifModifiedSinceUtc);
        }

        /// <summary>
        /// Runs a text search and wraps node and product hits with display names and images. A null
        /// search result gives an info object with both lists null.
        /// </summary>
        public IQuickSearchSourceInfo QuickSearch(string searchString)
        {  
            var quickSearchResult = _toolProductClient.QuickSearch(searchString, _applicationSettings);
            if (quickSearchResult == null)
            {
                return new QuickSearchSourceInfo(null, null);
            }

            List<IQuickSearchNodeInfo> nodeResult = null;
            // A null node list stays null in the result rather than becoming an empty list; the
            // same holds for products below.
            if (quickSearchResult.Nodes != null)
            {
                nodeResult = new List<IQuickSearchNodeInfo>();
                // Descriptions are trimmed, and each hit triggers its own tree-node lookup for the
                // image in the current brand.
                quickSearchResult.Nodes.ToList().ForEach(r => nodeResult.Add(new QuickSearchNodeInfo(r.ObjectId, r.Description.Trim(), r.IsTerminalNode, FindImageName(r.ObjectId, _applicationSettings.CurrentBrand))));
            }

            List<IQuickSearchProductInfo> productResult = null;
            if (quickSearchResult.Products != null)
            {
                productResult = new List<IQuickSearchProductInfo>();
                // A missing module id becomes 0 through GetValueOrDefault and a missing module
                // description becomes string.Empty; the nested module entry is always marked as a
                // terminal node.
                quickSearchResult.Products.ToList().ForEach(r => productResult.Add(new QuickSearchProductInfo(r.ObjectId, r.ANSICatalogNumber, r.ISOCatalogNumber, r.OrderNumber, r.Grade, r.CustomerPartNumber, r.ImageName, r.IsActive, r.HasReplacement, new QuickSearchNodeInfo(r.ModuleObjectId.GetValueOrDefault(), r.ModuleDescription != null ? r.ModuleDescription.Trim() : String.Empty, true, FindImageName(r.ModuleObjectId.GetValueOrDefault(), _applicationSettings.CurrentBrand)))));
            }
            return new QuickSearchSourceInfo(productResult, nodeResult);
        }

        #region Model visualization

        /// <summary>
        /// Asks the assembly client for the mesh file description of an assembly at the given
        /// complexity.
        /// </summary>
        public IToolAssemblyModelFileInfo GetAssemblyModelFilename(
            IToolAssembly assembly,
            Enum.ModelComplexity? complexity,
            bool supportsSelectedItemsView)
        {
            return _assemblyClient.MeshAssemblyFilename(
                assembly,
                complexity,
                supportsSelectedItemsView,
                _applicationSettings);
        }

        /// <summary>
        /// The path comes from the model store's current state, as set by earlier GetAssemblyModel
        /// calls, and not from the assembly argument.
        /// </summary>
        public string GetAssemblyModelPath(IToolAssembly assembly)
        {
            return _modelStore.CurrentFilename;

        }

        public void GetAssemblyModel(IToolAssembly assembly, string fileName, Enum.ModelComplexity modelComplexity, bool supportsSelectedItemsView)
        {
            _modelStore.GetModel(assembly, fileName, modelComplexity, supportsSelectedItemsView);
        }

        #endregion

        #region Tool assemblies

        /// <summary>
        /// Loads the flat tool tree of an assembly from the job service and rebuilds it as linked
        /// IToolItem objects, starting at the machine-side root. A null tree gives null.
        /// </summary>
        public IToolItem GetToolAssemblyToolTree(IToolAssembly toolAssembly)
        {
            var toolItemTree = _jobClient.GetToolAssemblyToolTree(toolAssembly, _applicationSettings);

            if (toolItemTree == null)
            {
                return null;
            }

            var itemId = toolItemTree.MachineSideToolItemId;
            return PopulateToolItem(toolAssembly, toolItemTree, itemId, null);
        }

        public IToolAssemblyInfo GetToolAssemblyInfo(IToolAssembly toolAssembly)
        {
            return _jobClient.GetToolAssemblyInfo(toolAssembly, _applicationSettings);
        }

        public Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo(IToolAssembly toolAssembly, Constants.Units unit)
        {
            return _assemblyClient.GetToolItemsExtensionInfo(toolAssembly, _applicationSettings, unit);
        }

        /// <summary>
        /// Same rebuild as GetToolAssemblyToolTree, for a tree the caller already holds.
        /// </summary>
        public IToolItem GetToolItemFromToolItemTree(IToolAssembly toolAssembly, IToolItemTree toolItemTree)
        {
            if (toolItemTree == null)
            {
                return null;
            }

            var itemId = toolItemTree.MachineSideToolItemId;
            return PopulateToolItem(toolAssembly, toolItemTree, itemId, null);
        }

        /// <summary>
        /// The root item counts as a machine-side neighbour, items listed as workpiece-side as
        /// workpiece-side neighbours, and anything else as Unknown.
        /// </summary>
        private static Constants.AssemblyToolItemSide FindToolItemSide(long itemId, IToolItemTree toolItemTree)
        {
            if (toolItemTree.MachineSideToolItemId == itemId)
            {
                return Constants.AssemblyToolItemSide.OtherModuleMachineNeighbor;
            }

            if (toolItemTree.WorkpieceSideToolItemIds.Contains(itemId))
            {
                return Constants.AssemblyToolItemSide.OtherModuleWorkpieceNeighbor;
            }
            return Constants.AssemblyToolItemSide.Unknown;
        }

        /// <summary>
        /// Recursively builds the item with the given id and its workpiece-side children.
        /// machineSideNeighborItem is the parent passed in; once the item is found the parameter is
        /// reused to hold the new node. Children come from MachineToWorkpiece links whose ParentId
        /// is this item's id, in link order.
        /// </summary>
        private IToolItem PopulateToolItem(IToolAssembly toolAssembly, 
                                           IToolItemTree toolItemTree, 
                                           long itemId,
                                           IToolItem machineSideNeighborItem)
        {
            if (toolItemTree == null)
            {
                return null;
            }

            // SingleOrDefault throws if two tree entries share the id; if none matches, the parent
            // passed in is used in place of the new node.
            var rootInfo = toolItemTree.ToolItems.SingleOrDefault(item => item.Id == itemId);
            if (rootInfo != null)
            {

                machineSideNeighborItem = new ToolItem(

                                                new ToolItemInfo(
                                                rootInfo.ObjectId,
                                                rootInfo.ParentNodeId,
                                                toolAssembly,
                                                "",
                                                rootInfo.ImageName,
                                                "",
                                                FindToolItemSide(itemId, toolItemTree),
                                                rootInfo.Quantity,
                                                rootInfo.Id,
                                                rootInfo.MsPortNumber,
                                                rootInfo.IsWpsOpen,
                                                rootInfo.ProductInfo,
                                                rootInfo.ToolExtensionInfo,
                                                rootInfo.Brand,
                                                rootInfo.ToolStatus,
                                                rootInfo.HasReplacement,
                                                 rootInfo.IsCustomTool,
                                                rootInfo.AssemblyItemGroup,
                                                rootInfo.IsDeletable,
                                                rootInfo.IsEditable,
                                                rootInfo.OtherBrandDescription,
                                                rootInfo.IsMsOpen,
                                                rootInfo.DrivesFeedAndSpeed,
                                                rootInfo.MsToolItemId,
                                                rootInfo.ToolItemConnectionMode,
                                                rootInfo.OverrideWpsPortNumberOrder),
                                                machineSideNeighborItem, null);


            }

            // Without a workpiece-side id list no children are built, so the result is the single
            // node.
            if (toolItemTree.WorkpieceSideToolItemIds == null)
            {
                return machineSideNeighborItem;
            }
            var neighborItem = machineSideNeighborItem;
            // ToList builds all children, each with this node as its machine-side neighbour,
            // before machineSideNeighborItem is replaced below.
            var mc = toolItemTree.MachineToWorkpiece.Where(item => item.ParentId == itemId).Select(item => PopulateToolItem(toolAssembly, toolItemTree, item.ChildId, neighborItem)).ToList().AsReadOnly();
            if (mc.Any())
            {
                // The node is wrapped again together with its children only when there are any;
                // leaf nodes keep the instance created above.
                machineSideNeighborItem = new ToolItem(machineSideNeighborItem, mc);
            }
            return machineSideNeighborItem;
        }

        #endregion

        /// <summary>
        /// Product description lines for the source's node in the source's brand.
        /// </summary>
        public IList<string> GetDescription(IToolsSourceInfo toolsSourceInfo)
        {
            return _toolProductClient.FindDescription(new BrandedItem(toolsSourceInfo.NodeId, toolsSourceInfo.Brand), _applicationSettings);
        }

        /// <summary>
        /// Technical document links for the source's node, keyed by document type.
        /// </summary>
        public Dictionary<Constants.TechnicalDocType, string> GetTechnicalDocUrls(IToolsSourceInfo toolsSourceInfo)
        {
            return _toolProductClient.GetTechnicalDocUrls(new BrandedItem(toolsSourceInfo.NodeId, toolsSourceInfo.Brand), _applicationSettings);
        }

        /// <summary>
        /// Re-initialises the selection client from the shared settings.
        /// </summary>
        public void ChangeBrands(IList<Enum.Brand> brands)
        {
            _toolClient.Initialize(_applicationSettings);
        }

        /// <summary>
        /// True when the job service reports at least one item in the assembly with an open
        /// workpiece-side port.
        /// </summary>
        public bool AssemblyHasOpenWorkpieceSidePorts(long assemblyId)
        {
            var toolItemsWithOpenPorts = _jobClient.GetToolItemsWithOpenWorkpieceSidePorts(_applicationSettings, assemblyId);
            return toolItemsWithOpenPorts.Any();
        }

        public IProductCategory GetProductCategory(long objectId)
        {
            return _toolProductClient.GetProductCategory(objectId);
        }

        /// <summary>
        /// Looks up the tree node for an id and brand, wraps its image map in an ItemBase, then
        /// picks the path with the static overload.
        /// </summary>
        public string FindImageName(long objectId, Enum.Brand brand, bool artwork = false)
        {
            var treeNode = _toolProductClient.FindTreeNode(new BrandedItem(objectId, brand));
            var item = new ItemBase(objectId, treeNode?.ImageTypeToId);
            return FindImageName(item, artwork);
        }

        public void LoadBrandCatalogs(IList<Enum.Brand> brands, bool waitUntilAllBrandsLoaded = false)
        {
            _toolClient.LoadBrandCatalogs(brands, waitUntilAllBrandsLoaded);
        }

        public void SetToolItemExtensionLengthDelta(IToolItemInfo toolItemInfo, decimal extension, Constants.Units unit)
        {
            _assemblyClient.SetToolItemExtensionLengthDelta(_applicationSettings, toolItemInfo, extension, unit);
        }

        public decimal GetToolItemExtensionLengthDelta(IToolItemInfo toolItemInfo, Constants.Units unit)
        {
            return _assemblyClient.GetToolItemExtensionLengthDelta(_applicationSettings, toolItemInfo, unit);
        }

        public long AddAdditionalItemToAssembly(IToolAssembly toolAssembly, IFreeFormToolItemInfo freeFormToolItemInfo)
        {
            return _jobClient.AddAdditionalItemsToAssembly(_applicationSettings, toolAssembly.Info.Id, freeFormToolItemInfo);
        }

        public long ReplaceAdditionalItemToAssembly(IToolAssembly toolAssembly, long objectIdOld, long objectIdNew)
        {
            // Uses the assembly's first brand, so the assembly must list at least one brand or the
            // index throws.
            return _jobClient.ReplaceMiscItem(toolAssembly.Info.Id, objectIdOld, objectIdNew, _applicationSettings, toolAssembly.Info.Brands[0]);
        }


        public bool WaitForPropertyCache()
        {
            return _toolClient.WaitForPropertyCache();
        }

        public IToolLibraryItemsInfo GetToolLibraryItemsForCurrentUser(Dictionary<Enum.Brand, List<long>> objectIdsPerBrand = null, bool ownedByCurrentUserOnly = false)
        {
            return _toolLibClient.GetToolLibraryItemsForCurrentUser(_applicationSettings, objectIdsPerBrand, ownedByCurrentUserOnly);
        }

        /// <summary>
        /// Depth-first, node before its workpiece-side neighbours: root R with children A (child C)
        /// and B gives [R, A, C, B]. Machine-side neighbours are not followed.
        /// </summary>
        private void CreateFlattedTreeViewOfAssembly(IToolItem node, List<IToolItem> toolItems)
        {
            toolItems.Add(node);

            if (node.WorkpieceSideToolItemNeighbors != null)
            {
                foreach (var neighbor in node.WorkpieceSideToolItemNeighbors)
                {
                    CreateFlattedTreeViewOfAssembly(neighbor, toolItems);
                }
            }
        }
    }

}
