/*
 * Represents one tool assembly of a job and steers the pages a user walks through to build or edit
 * it. Most Start, Edit and Replace methods either replace the navigation history, which also
 * clears the edit and related-item selection modes, or append a page to it; CurrentToolsSourceInfo
 * and CurrentFilters follow the page at the cursor. Tree changes go to the tool item manager and
 * are followed by UpdateToolTree, which reloads the cached root and notifies listeners. The tree
 * root, misc items, filters and feeds-and-speeds helper are cached in fields. A swap is recorded
 * first and consumed by the next add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Data.FeedAndSpeed;
using MiviNor.Data.FeedAndSpeed.Ixrivik;
using MiviNor.Data.FeedAndSpeed.Quavarix;
using MiviNor.Data.FeedAndSpeed.Talrodex;
using MiviNor.Data.FeedAndSpeed.ZALVERO;
using MiviNor.Data.ProductTree;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.Provider;

namespace MiviNor.Data
{
    /// <summary>
    /// One tool assembly of a job: its tool tree and misc items come from the tool item manager,
    /// catalog data from the owner's data providers. Every Start method moves the navigation history
    /// to the page the search or edit begins with.
    /// </summary>
    public class ToolAssembly : NavigationPointer, IToolAssembly
    {
        /// <summary>
        /// UpdateToolTree raises PropertyChanged with this text, so listeners compare against this
        /// field.
        /// </summary>
        public static string ToolTreeRootItemPropertyName = "ToolTreeRootItem";
        public static string IsModelAvailablePropertyName = "IsModelAvailable";

        private readonly IToolItemManager _toolItemManager;
        /// <summary>
        /// Cached tree root; GetToolTreeRoot fills it and UpdateToolTree reloads it.
        /// </summary>
        private IToolItem _toolTreeRootItem;
        private IList<IMiscItem> _miscItems;
        /// <summary>
        /// Set on first read of FeedAndSpeedHelper and never cleared.
        /// </summary>
        private IFeedAndSpeedHelper _feedAndSpeedHelper;
        /// <summary>
        /// Paired with _currentFiltersSource, the page these filters were fetched for; a reference
        /// compare against the cursor page decides whether to fetch again.
        /// </summary>
        private IGroupedFilters _currentFilters;
        private IToolsSourceInfo _currentFiltersSource;
        private bool _isModelAvailable;
        /// <summary>
        /// Lock used only by RequestFeedsAndSpeedsData.
        /// </summary>
        private readonly object _feedsAndSpeedsRequest = new object();

        /// <summary>
        /// The item picked by a swap; the next added tool takes its place instead of being connected.
        /// </summary>
        private IToolItem _toolItemToSwap;

        public ToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended, IToolItemManager toolItemManager)
        {
            Info = toolAssemblyInfoExtended;
            _toolItemManager = toolItemManager;
            // Starts in the assembly's default mode; each tree add, insert, swap and delete passes
            // the current mode to the tool item manager.
            ToolItemConnectionMode = Info.DefaultToolItemConnectionMode;
            CurrentNavigationHistory = new NavigationHistory(this);
        }

        #region Owner data

        /// <summary>
        /// Read through Info.JobOwner on every access, so these need the assembly to belong to a
        /// job with an owner.
        /// </summary>
        private IUser Owner => Info.JobOwner.Info.Owner;

        private IToolsTreeDataProvider ToolsTreeDataProvider => Owner.DataProvider.ToolsTreeDataProvider;

        private Units FilterUnit => Owner.Preferences.FilterUnit;

        private Units BaseUnit => Owner.Preferences.BaseUnit;

        #endregion

        #region Properties

        public List<IMyWorkshopFilterInfo> MyWorkshopSelectedFilters { get; set; }

        public bool FetchAssemblyInfo { get; set; }

        public long? SelectedSearchResultId { get; set; }

        public ToolItemConnectionMode ToolItemConnectionMode { get; set; }

        public bool IsModelAvailable
        {
            get { return _isModelAvailable; }
            set
            {
                if (_isModelAvailable == value) return;
                _isModelAvailable = value;
                RaisePropertyChanged(IsModelAvailablePropertyName);
            }
        }

        public bool IsFreeFormAssembly => ToolItemConnectionMode == ToolItemConnectionMode.FreeForm;

        public ModelComplexity? ModelComplexity { get; set; }

        public long SelectedItem { get; set; }

        public string ModelFilename { get; private set; }

        public string LoadedModelPath => ToolsTreeDataProvider.GetAssemblyModelPath(this);

        public bool FailedDueToTimeout { get; private set; }

        /// <summary>
        /// False for a null list as well as an empty one; the list comes from the last successful
        /// GetModelFileName.
        /// </summary>
        public bool IsModelComponentMissing => Missing3DComponents != null && Missing3DComponents.Count > 0;

        public List<IToolAssemblyModelMissingComponent> Missing3DComponents { get; private set; }

        /// <summary>
        /// A reference compare with the job's current assembly; false when there is no job.
        /// </summary>
        public bool IsCurrent => Info.JobOwner != null && Info.JobOwner.CurrentToolAssembly == this;

        public bool IsInEditMode { get; private set; }

        public bool IsInRelatedItemSelectionMode { get; private set; }

        /// <summary>
        /// Recomputed on every read from the current tree root and the connectable-item info.
        /// </summary>
        public IList<IRelatedItemsGroup> RelatedItems =>
            ToolsTreeDataProvider.ExtractAllTreeRelatedGroups(ToolTreeRootItem, Info.WorkpieceConnectableItemsInfo, Info.MachineConnectableItemsInfo);

        public IToolAssemblyInfoExtended Info { get; protected set; }

        /// <summary>
        /// Returns the cached root; while the cache is null, each read fetches again.
        /// </summary>
        public IToolItem ToolTreeRootItem => GetToolTreeRoot();

        /// <summary>
        /// Loaded on first use; any change to the misc items makes the next read load them again.
        /// </summary>
        public IList<IMiscItem> MiscItems => _miscItems ?? (_miscItems = _toolItemManager.GetToolAssemblyMiscItems(this));

        public IFeedsAndSpeedsDataModel FeedsAndSpeedsDataModel { get; private set; }

        /// <summary>
        /// 0 when there is no feeds-and-speeds calculation info.
        /// </summary>
        public long FeedSpeedToolItemId => Info.FeedAndSpeedCalculationInfo?.FeedSpeedToolItemId ?? 0;

        /// <summary>
        /// The filters of the current tools source, fetched again whenever the source changes.
        /// </summary>
        public IGroupedFilters CurrentFilters
        {
            get
            {
                var source = CurrentToolsSourceInfo;
                // The cache holds while the cursor page is the same object. Moving to another page
                // fetches again, and a null result is fetched again on every read.
                if (_currentFilters == null || !ReferenceEquals(source, _currentFiltersSource))
                {
                    _currentFiltersSource = source;
                    // A page that already holds a filter list supplies it. Otherwise the provider
                    // builds filters for that page in the filter unit, flagged for a custom tool
                    // search when the page says so.
                    _currentFilters = source?.FilterList ?? ToolsTreeDataProvider.GetFilters(source, FilterUnit, Info.Id, false,
                        source?.IsForCustomToolSearch ?? false, Info.JobOwner?.Info.Id);
                }
                return _currentFilters;
            }
        }

        public IToolAssemblyVisualization ToolAssemblyVisualization { get; set; }

        /// <summary>
        /// True only after a RequestFeedsAndSpeedsData that produced a model.
        /// </summary>
        public bool IsFeedsAndSpeedsDataAvailable => FeedsAndSpeedsDataModel != null;

        public IList<IMaterialDescription> SupportedFeedSpeedMaterials => Info.FeedAndSpeedCalculationInfo?.WorkpieceMaterialFilterValues;

        /// <summary>
        /// Null when there is no history or the cursor page is not a tools source.
        /// </summary>
        public IToolsSourceInfo CurrentToolsSourceInfo => CurrentNavigationHistory?.Cursor as IToolsSourceInfo;

        /// <summary>
        /// The helper of the brand that drives feeds and speeds; brands without their own rules use
        /// the generic one.
        /// </summary>
        public IFeedAndSpeedHelper FeedAndSpeedHelper
        {
            get
            {
                // The helper is chosen once; a later change of brand in the calculation info keeps
                // the first helper.
                if (_feedAndSpeedHelper != null) return _feedAndSpeedHelper;
                // Missing calculation info gives a null brand and so the generic helper.
                switch (Info.FeedAndSpeedCalculationInfo?.FeedSpeedBrand)
                {
                    case Brand.Ixrivik:
                        return _feedAndSpeedHelper = new IxrivikFeedAndSpeedHelper(this);
                    case Brand.Talrodex:
                        return _feedAndSpeedHelper = new TalrodexFeedAndSpeedHelper(this);
                    case Brand.Quavarix:
                        return _feedAndSpeedHelper = new QuavarixFeedAndSpeedHelper(this);
                    case Brand.ZALVERO:
                        return _feedAndSpeedHelper = new ZALVEROFeedAndSpeedHelper(this);
                    default:
                        return _feedAndSpeedHelper = new GenericFeedAndSpeedHelper(this);
                }
            }
        }

        public List<Brand> OnlyToolItemTreeBrands => Info.Brands;

        /// <summary>
        /// Stops after finding a second item instead of walking the whole tree.
        /// </summary>
        public bool HasMoreThanOneItem => AllToolItems().Skip(1).Any();

        public bool IsToolItemTreeAvailable => ToolTreeRootItem != null;

        /// <summary>
        /// Walks the whole tree; true only when exactly one item is marked as replacing.
        /// </summary>
        public bool HasOnlyOneItemToReplace => AllToolItems().Count(IsReplacingItem) == 1;

        public bool HasObsoleteTools => HasObsoleteItemInToolTree || MiscItems.Any(m => m.Info.ToolStatus == ToolStatus.Obsolete);

        public bool HasObsoleteItemInToolTree => AllToolItems().Any(t => t.Info.ToolStatus == ToolStatus.Obsolete);

        public bool HasObsoleteSpareParts => AllToolItems().Any(t => t.Info.HasReplacement);

        /// <summary>
        /// Short-circuits on missing calculation info, so in that case the helper is not created.
        /// </summary>
        public bool IsFeedsAndSpeedsCalculationRequired =>
            Info.FeedAndSpeedCalculationInfo != null && FeedAndSpeedHelper.IsValidProductType(Info.FeedAndSpeedCalculationInfo, Info.Brands);

        /// <summary>
        /// The filters last applied with ApplyFilters.
        /// </summary>
        public IGroupedFilters ActiveFilters { get; private set; }

        public bool IsAnyModelAvailable => Info.ModelComplexities != null && Info.ModelComplexities.Count > 0;

        public IFeatureItemsRootNodeSourceInfo FeatureTreeRoot => Owner.DataProvider.FeaturesTreeDataProvider.GetFeatureTreeRoot();

        public IRelatedItemsGroup LastSelectedRelatedItemsGroup { get; protected set; }

        public IFreeFormRelatedItemsGroup FreeFormSwapInsertGroupInfo { get; set; }

        public bool ShouldFastForwardToSelectedRelatedItem { get; set; }

        public bool ShouldFastForwardToTerminalNode { get; set; }

        public IToolItem LastEditedToolItem { get; private set; }

        public long? LastTerminalNodeId { get; private set; }

        public bool SupportsSelectedItemsView { get; set; }

        #endregion

        #region Feeds and speeds

        /// <summary>
        /// One request at a time: the assembly page starts several at once (CanShowFeedsAndSpeeds), and each loads
        /// the model it made.
        /// </summary>
        public bool RequestFeedsAndSpeedsData()
        {
            lock (_feedsAndSpeedsRequest)
            {
                // Assembly info is read again first, so the calculation info passed below is the
                // stored one.
                Info.UpdateAssemblyInfo(ToolsTreeDataProvider.GetToolAssemblyInfo(this));
                FeedsAndSpeedsDataModel = FeedAndSpeedHelper.GetFeedAndSpeedDataModel(this, Info.FeedAndSpeedCalculationInfo);
                // A failed request has already replaced the previous model with null, so
                // IsFeedsAndSpeedsDataAvailable becomes false.
                if (FeedsAndSpeedsDataModel == null) return false;
                FeedsAndSpeedsDataModel.InitializeDefaults();
                FeedsAndSpeedsDataModel.ResetToDefaults();
                return true;
            }
        }

        public void StartFeedsAndSpeeds()
        {
            // When no model is made, the history is left as it was.
            if (!RequestFeedsAndSpeedsData()) return;
            ResetPointer();
            // Appended to the current history rather than starting a new one.
            CurrentNavigationHistory.AddHistoryPage(FeedsAndSpeedsDataModel);
        }

        #endregion

        #region Searches

        public void StartBuildingNew(Brand brand, long rootNodeId = 0, bool canEditFilters = false)
        {
            StartNewHistory(new TreeItemsRootNodeSourceInfo(brand, null, rootNodeId, canEditFilters));
        }

        public void StartCustomToolSearch(Brand brand)
        {
            StartNewHistory(new TreeItemsRootNodeSourceInfo(brand) { IsForCustomToolSearch = true });
        }

        public void StartBuildingNewFromNode(long nodeId, Brand brand)
        {
            // Starts from the brand root and then appends the node page, so the root page stays
            // one step back in the new history.
            StartBuildingNew(brand);
            CurrentNavigationHistory.AddHistoryPage(new TreeItemsNodeSourceInfo(nodeId, brand));
        }

        public void GoToQuickSearchSelectedItem(long nodeId, Brand brand)
        {
            // Unlike the Start methods, this keeps the current history and the edit and selection
            // modes.
            ResetPointer();
            // A terminal node (a product family) opens as its product view, any other as its tree page.
            CurrentNavigationHistory.AddHistoryPage((IHistoryPage)Owner.DataProvider.GetProvider<IToolItemsProvider>(brand)
                .GetLeafNodeToolSourceInfo(new BrandedNodeId(nodeId, brand), false) ?? new TreeItemsNodeSourceInfo(nodeId, brand));
        }

        public void StartQuickSearch()
        {
            StartNewHistory(new QuickSearchSourceInfo());
        }

        /// <summary>
        /// Opens the feature tree; for a job feature the pages down to that feature follow it.
        /// </summary>
        public void StartToolAdvisorSearch(IFeature feature = null)
        {
            // Modes and history are cleared even when a feature is given.
            StartNewHistory(FeatureTreeRoot);
            if (feature == null) return;
            // After the feature's pages are added, the cursor is moved to the last of them.
            CurrentNavigationHistory.AddHistoryPages(Owner.DataProvider.FeaturesTreeDataProvider.PopulateHistoryForFeatureItem(feature.Info), false);
            CurrentNavigationHistory.SeekToLastPage();
        }

        /// <summary>
        /// Opens the first sequence group the feature's strategy gives.
        /// </summary>
        public void StartAdvisorFeatureStrategy(IMachiningFeature feature, Dictionary<string, string> parameters, Units units, long machineId, long machineComponentId)
        {
            // Only the first group is used; when the strategy gives none, nothing happens and the
            // history is unchanged.
            var sequenceGroup = Owner.DataProvider.FeaturesTreeDataProvider
                .GetFeatureSequenceGroupsByFeatureId(feature, parameters, units, machineId, machineComponentId).FirstOrDefault();
            if (sequenceGroup != null)
            {
                StartAdvisorFeatureSequenceGroup(sequenceGroup);
            }
        }

        /// <summary>
        /// Evaluates every operation of the sequence; the results of the last one are kept, and the
        /// sequence's page is opened.
        /// </summary>
        public void EvaluateMachiningSequence(IToolSelectorSequenceExt sequence, Dictionary<string, string> parameters, long featureId, Units unit, long machineId, long machineComponentId)
        {
            var provider = Owner.DataProvider.FeaturesTreeDataProvider;
            // Each evaluation overwrites LastEvaluationResult, so with no operations it keeps its
            // previous value.
            foreach (var operation in sequence.Operations)
            {
                LastEvaluationResult = provider.EvaluateOperation(featureId, operation.ObjectId, parameters, null, unit);
            }
            // The page is added even when the sequence has no operations.
            AddPage(new MachiningFeatureSequence(sequence, parameters, featureId, unit, machineId, machineComponentId));
        }

        /// <summary>
        /// Result of the last EvaluateMachiningSequence.
        /// </summary>
        public IStandardRuleEvaluationResultInfo LastEvaluationResult { get; private set; }

        /// <summary>
        /// This and the page-opening methods below append to the current history and leave the edit
        /// and selection modes as they are.
        /// </summary>
        public void StartAdvisorFeatureSequenceGroup(IMachiningSequenceGroup sequenceGroup)
        {
            AddPage(sequenceGroup);
        }

        public void RankToolItems(IRankedItemsSourceInfo rankedItemsSourceInfo)
        {
            AddPage(rankedItemsSourceInfo);
        }

        public void StartRankingPrerequisites(IRankingPropertiesSourceInfo rankingPropertiesSourceInfo)
        {
            AddPage(rankingPropertiesSourceInfo);
        }

        public void StartAdapterAdvisor(IAdapterAdvisorPropertiesSourceInfo adapterAdvisorPropertiesSourceInfo)
        {
            AddPage(adapterAdvisorPropertiesSourceInfo);
        }

        public void FetchAdapterAdvisorResults(IAdapterAdvisorRankedItemsSourceInfo rankedItemsSourceInfo)
        {
            AddPage(rankedItemsSourceInfo);
        }

        public void StartAddNewMachine()
        {
            // Handed to the job; no page of this assembly is added.
            Info.JobOwner.StartAddNewMachine();
        }

        public void ApplyFilters()
        {
            // Reading CurrentFilters may fetch the filters of the current page.
            var filters = CurrentFilters;
            ActiveFilters = filters;
            var source = CurrentToolsSourceInfo;
            // With no tools source at the cursor, the filters are recorded as active but stored on
            // no page.
            if (source == null) return;
            // Stored on the page, so later CurrentFilters reads for this page return this same
            // list.
            source.FilterList = filters;
            // The page is shown again so its list is read with the new filters.
            ResetPointer();
            CurrentNavigationHistory.SeekToPage(source);
        }

        #endregion

        #region Editing

        public void StartEditingAssembly()
        {
            // Edit mode is entered with related-item selection off; the history is kept and the
            // pointer set to the assembly.
            IsInEditMode = true;
            IsInRelatedItemSelectionMode = false;
            ResetPointer();
            SetPointerToSelf();
        }

        public void StartPickingRelatedToolItem(IRelatedItemsGroup relatedItemsGroup, IGroupedFilters filterList, Brand brand, bool revertReplacingItem = true, bool clearNavigationHistory = false)
        {
            // By default, items still marked as replacing from an earlier replace are turned back
            // into normal items first.
            if (revertReplacingItem)
            {
                foreach (var item in AllToolItems().Where(IsReplacingItem))
                {
                    item.ConvertToNormalItem();
                }
            }

            // Remembered so the next AddToolItem connects to this group, or inserts between its
            // two items.
            LastSelectedRelatedItemsGroup = relatedItemsGroup;
            // Insert above lists the items that fit between the group's two assembly items.
            IToolsSourceInfo page = relatedItemsGroup.Side == AssemblyToolItemSide.WorkpieceSideMachineNeighbor
                ? new RelatedInsertAboveItemSourceInfo(relatedItemsGroup, brand, relatedItemsGroup.Tools?.Count() ?? 0, relatedItemsGroup.Name, filterList)
                : relatedItemsGroup.Side == AssemblyToolItemSide.Machine || relatedItemsGroup.Side == AssemblyToolItemSide.FreeFormMachine
                ? (IToolsSourceInfo)new RelatedItemsMachineSideSourceInfo(relatedItemsGroup.ToolItemId, brand, relatedItemsGroup.Tools?.Count() ?? 0, relatedItemsGroup.Name,
                    relatedItemsGroup.ImageName, relatedItemsGroup.ArtworkImageName, relatedItemsGroup.Tools, filterList, relatedItemsGroup.RelatedAssemblyItemId,
                    relatedItemsGroup.PortNumber, relatedItemsGroup.ItemGroup)
                : new RelatedItemsWorkpieceSideSourceInfo(relatedItemsGroup.ToolItemId, brand, relatedItemsGroup.Tools?.Count() ?? 0, relatedItemsGroup.Name,
                    relatedItemsGroup.ImageName, relatedItemsGroup.ArtworkImageName, relatedItemsGroup.Tools, filterList, relatedItemsGroup.RelatedAssemblyItemId,
                    relatedItemsGroup.PortNumber, relatedItemsGroup.ItemGroup);
            ((IItemsSourceInfo)page).RelatedItemsGroupInfo = relatedItemsGroup;
            // A fresh history starts with this page and also clears edit mode; otherwise the page
            // is appended.
            if (clearNavigationHistory)
            {
                StartNewHistory(page);
            }
            else
            {
                AddPage(page);
            }
            // Set after the page is added, because StartNewHistory clears it.
            IsInRelatedItemSelectionMode = true;
        }

        public void StartPickingToolItemForFreeForm(IFreeFormRelatedItemsGroup freeFormItemGroup, long rootNodeId, Brand brand, bool showFilterOnRootPage, bool isForInsertAbove)
        {
            // Stored both as the free-form group and as the related group, so the next add
            // connects through it.
            FreeFormSwapInsertGroupInfo = freeFormItemGroup;
            LastSelectedRelatedItemsGroup = freeFormItemGroup;
            StartNewHistory(isForInsertAbove
                ? (IHistoryPage)new RelatedInsertAboveItemSourceInfo(freeFormItemGroup, brand, 0, freeFormItemGroup.Name, freeFormItemGroup.Filters)
                : new TreeItemsRootNodeSourceInfo(brand, freeFormItemGroup.RelatedAssemblyItemId, rootNodeId, showFilterOnRootPage, null, freeFormItemGroup.Side));
            IsInRelatedItemSelectionMode = true;
        }

        /// <summary>
        /// Opens the catalog pages down to the item, so a sibling can be picked in its place.
        /// </summary>
        public void EditToolItem(IToolItem toolItem)
        {
            LastEditedToolItem = toolItem;
            // Built from the item's machine-side id and port, so the picked sibling connects where
            // the edited item was; a missing machine-side id gives 0.
            LastSelectedRelatedItemsGroup = new RelatedItemsGroup(toolItem.Info.MsToolItemId ?? 0, toolItem.Info.MsPortNumber);
            var pages = Owner.DataProvider.GetProvider<IToolItemsProvider>(toolItem.Info.Brand)
                .PopulateHistoryForToolItem(new BrandedNodeId(toolItem.Info.ParentNodeId, toolItem.Info.Brand), toolItem);
            ResetPointer();
            // The current pages are replaced, not appended, and the cursor then moves to the last
            // of them.
            CurrentNavigationHistory.ReplaceCurrentPages(pages);
            CurrentNavigationHistory.SeekToLastPage();
            IsInEditMode = true;
        }

        public void EditFreeFormToolItem(IToolItem toolItem, string rootNodeName)
        {
            LastEditedToolItem = toolItem;
            // StartFreeFormItemPick starts a new history, which clears edit mode, so edit mode is
            // set afterwards.
            StartFreeFormItemPick(toolItem, rootNodeName);
            IsInEditMode = true;
        }

        public void SwapToolItem(IToolItem toolItemToBeSwapped)
        {
            // The item is marked and its replacement page opened first; the swap target is
            // recorded afterwards, so the next AddToolItemCore swaps instead of connecting.
            ReplaceToolItem(toolItemToBeSwapped);
            _toolItemToSwap = toolItemToBeSwapped;
        }

        public void SwapFreeFormToolItem(IToolItem toolItemToBeSwapped, string rootNodeName)
        {
            StartFreeFormItemPick(toolItemToBeSwapped, rootNodeName);
            _toolItemToSwap = toolItemToBeSwapped;
        }

        public void ReplaceToolItem(IToolItem toolItem)
        {
            LastEditedToolItem = toolItem;
            // This mark is what AddToolItem with deleteReplacingItems later uses to find the place
            // for the new item.
            toolItem.ConvertToReplacingItem();
            AddPage(new ReplacementItemSourceInfo(toolItem.Info, CurrentFilters, false, toolItem.Info.AssemblyItemGroup, toolItem.Info.Side,
                toolItem.Info, FilterMergeMode.ReplacingAssemblyItemOnly, toolItem.Info.MsPortNumber));
        }

        /// <summary>
        /// Puts the catalog item in the place of the items marked as replacing.
        /// </summary>
        public void ReplaceToolItem(long objectId, Brand brand)
        {
            // Goes through AddToolItem with deleteReplacingItems set, so the new item takes the
            // first marked item's place.
            AddToolItem(new ToolItemInfo(objectId, brand), true);
        }

        public bool HasReplacingToolItem(IToolItem rootItem)
        {
            // Only the given subtree is walked, so marked items outside it are not counted; a null
            // root gives false.
            return SubTree(rootItem).Any(IsReplacingItem);
        }

        public IList<long> AddToolItemCore(IToolItemInfoExtended toolItemInfoExtended, bool ignoreLastSelectedRelatedItemsGroup = false)
        {
            // Recorded before any branch, swaps included.
            LastTerminalNodeId = toolItemInfoExtended.ParentNodeId;
            if (_toolItemToSwap != null)
            {
                var swapped = _toolItemToSwap;
                // Cleared before the manager call, so a swap target is used once even if the call
                // throws.
                _toolItemToSwap = null;
                // The new item is placed at the swapped item's id and machine-side port.
                var id = _toolItemManager.SwapToolItem(toolItemInfoExtended, CurrentFilters, swapped.Info.Id, swapped.Info.MsPortNumber, FilterUnit, ToolItemConnectionMode);
                UpdateToolTree();
                return new List<long> { id };
            }

            // With no group, the add passes related id 0 and port 0.
            if (ignoreLastSelectedRelatedItemsGroup)
            {
                LastSelectedRelatedItemsGroup = null;
            }
            // deleteReplacingItems is always true here, so marked items are replaced rather than
            // left in the tree.
            return AddToolItem(toolItemInfoExtended, true);
        }

        /// <summary>
        /// Connects the item to the last selected related group, or to the assembly itself when
        /// there is none; the one pick after Insert above goes between that group's two items. With deleteReplacingItems it
        /// takes the place of the first item marked as replacing, connected as that one was; any other marked is deleted.
        /// </summary>
        public IList<long> AddToolItem(IToolItemInfoExtended toolItemInfoExtended, bool deleteReplacingItems = false, bool updateTree = true)
        {
            // An item that belongs to no assembly yet (as CreateToolAssemblyTask makes it) is added as this assembly's.
            var info = toolItemInfoExtended.Owner == null ? new ToolItemInfo(toolItemInfoExtended, this) : toolItemInfoExtended;
            // Takes precedence over replacing items. The group is cleared so only one pick is
            // inserted, and InsertToolItem refreshes the tree.
            if (LastSelectedRelatedItemsGroup?.Side == AssemblyToolItemSide.WorkpieceSideMachineNeighbor)
            {
                var group = LastSelectedRelatedItemsGroup;
                LastSelectedRelatedItemsGroup = null;
                return new List<long> { InsertToolItem(info, group) };
            }
            if (deleteReplacingItems)
            {
                var replacingItems = AllToolItems().Where(IsReplacingItem).ToList();
                // With marked items A, B and C in walk order, B and C are deleted and A becomes
                // the swap target; the deletes do not refresh the tree themselves.
                foreach (var replacingItem in replacingItems.Skip(1))
                {
                    _toolItemManager.DeleteToolItemFromToolTree(replacingItem.Info, ToolItemConnectionMode);
                }
                if (replacingItems.Count > 0)
                {
                    _toolItemToSwap = replacingItems[0];
                    // Goes through the swap branch of AddToolItemCore, which refreshes the tree
                    // whatever updateTree says.
                    return AddToolItemCore(info);
                }
            }

            var ids = _toolItemManager.AddToolItemToToolTree(info, CurrentFilters, FilterUnit,
                LastSelectedRelatedItemsGroup?.RelatedAssemblyItemId ?? 0, ToolItemConnectionMode, LastSelectedRelatedItemsGroup?.PortNumber ?? 0);
            // Passing false lets a caller make several changes and call UpdateToolTree once.
            if (updateTree)
            {
                UpdateToolTree();
            }
            return ids;
        }

        public void DeleteToolItem(IToolItemInfoExtended toolItemInfoExtended, bool updateTree = true)
        {
            // The tree is reloaded afterwards unless updateTree is false.
            _toolItemManager.DeleteToolItemFromToolTree(toolItemInfoExtended, ToolItemConnectionMode);
            if (updateTree)
            {
                UpdateToolTree();
            }
        }

        /// <summary>
        /// Returns the last id the add affected, or 0 when none.
        /// </summary>
        public long UpdateToolAssemblyItems(IToolItemInfoExtended toolItemInfoExtended, bool deleteReplacingItems = false, bool updateTree = true)
        {
            // An empty id list gives 0 through LastOrDefault.
            return AddToolItem(toolItemInfoExtended, deleteReplacingItems, updateTree).LastOrDefault();
        }

        public long InsertToolItem(IToolItemInfoExtended toolItemInfoExtended, IRelatedItemsGroup releatedItemsGroup)
        {
            // A group without a machine-side item passes 0 for it.
            var id = _toolItemManager.InsertToolItem(toolItemInfoExtended, CurrentFilters, releatedItemsGroup.MachineSideAssemblyItemId ?? 0,
                releatedItemsGroup.RelatedAssemblyItemId, releatedItemsGroup.PortNumber, FilterUnit, ToolItemConnectionMode);
            // Always reloads the tree; AddToolItem's updateTree does not reach this path.
            UpdateToolTree();
            return id;
        }

        public IList<IRelatedItemsGroup> GetConnectableItemsInformationForInsertingGroups(IToolItem msAssemblyToolItem, IToolItem wpsAssemblyToolItem)
        {
            return ToolsTreeDataProvider.GetConnectableItemsInformationForInserting(msAssemblyToolItem, wpsAssemblyToolItem, CurrentFilters,
                FilterMergeMode.Refine, FilterUnit, null, MyWorkshopSelectedFilters);
        }

        #endregion

        #region Tool tree

        public IToolItem GetToolTreeRoot(bool returnCached = true)
        {
            // Passing false forces a reload; a null cache is also fetched again on the next read.
            if (!returnCached || _toolTreeRootItem == null)
            {
                _toolTreeRootItem = _toolItemManager.GetToolAssemblyToolTree(this);
            }
            return _toolTreeRootItem;
        }

        public void UpdateToolTree()
        {
            GetToolTreeRoot(false);
            // Raised after the reload, so listeners read the new root.
            RaisePropertyChanged(ToolTreeRootItemPropertyName);
        }

        /// <summary>
        /// Reads the assembly info again before the tree, so the tree matches the stored assembly.
        /// </summary>
        public void ReloadAssemblyToolTree()
        {
            Info.UpdateAssemblyInfo(ToolsTreeDataProvider.GetToolAssemblyInfo(this));
            UpdateToolTree();
        }

        public void RefreshToolItemProductInfos()
        {
            // Only reloads the tree; assembly info is not read again, unlike
            // ReloadAssemblyToolTree.
            UpdateToolTree();
        }

        public Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo()
        {
            return ToolsTreeDataProvider.GetToolItemsExtensionInfo(this, BaseUnit);
        }

        public void LoadBrandsAndWaitForCompletion(IToolAssemblyInfo assemblyInfo)
        {
            ToolsTreeDataProvider.LoadBrandCatalogs(assemblyInfo.Brands, true);
        }

        #endregion

        #region Misc items

        public IMiscItem AddMiscItem(IMiscItemInfo miscItemInfo)
        {
            var miscItem = _toolItemManager.AddMiscItem(miscItemInfo);
            // Clearing the cache makes the next MiscItems read fetch the list from the manager
            // again.
            _miscItems = null;
            return miscItem;
        }

        public IMiscItem AddMiscItem(IFreeFormToolItemInfo freeFormToolItemInfo)
        {
            var id = ToolsTreeDataProvider.AddAdditionalItemToAssembly(this, freeFormToolItemInfo);
            _miscItems = null;
            // Looked up in the reloaded list by the id the provider returned; null when it is not
            // there.
            return MiscItems.FirstOrDefault(m => m.Info.Id == id);
        }

        public void DeleteMiscItem(IMiscItemInfo miscItemInfo)
        {
            _toolItemManager.DeleteMiscItem(miscItemInfo);
            _miscItems = null;
        }

        /// <summary>
        /// Throws InvalidOperationException when the assembly has no misc item objectIdOld.
        /// </summary>
        public IMiscItem ReplaceMiscItem(long objectIdOld, long objectIdNew)
        {
            var oldItem = MiscItems.First(m => m.Info.ObjectId == objectIdOld);
            // The old item's brand is passed along with both object ids.
            _toolItemManager.ReplaceMiscItem(Info.Id, objectIdOld, objectIdNew, oldItem.Info.Brand);
            _miscItems = null;
            // Null when the reloaded list has no item with the new object id.
            return MiscItems.FirstOrDefault(m => m.Info.ObjectId == objectIdNew);
        }

        /// <summary>
        /// Opens the catalog node of the misc item so its replacement can be picked.
        /// </summary>
        public void ReplaceMiscItem(IMiscItemInfo replaceMisc)
        {
            // Starts a new history at the misc item's parent node; the misc item itself is not
            // changed here.
            StartBuildingNewFromNode(replaceMisc.ParentNodeId, replaceMisc.Brand);
        }

        public IList<IMiscItemInfo> GetMiscItems()
        {
            // Projects the cached list; reading it may fetch the misc items first.
            return MiscItems.Select(m => m.Info).ToList();
        }

        public bool UpdateMiscItemInfo(IMiscItemInfo miscItemInfo)
        {
            var updated = _toolItemManager.UpdateMiscItem(miscItemInfo);
            // The cache is kept when the update reports false.
            if (updated)
            {
                _miscItems = null;
            }
            return updated;
        }

        #endregion

        #region 3D model

        /// <summary>
        /// A timeout is remembered in FailedDueToTimeout and passed on.
        /// </summary>
        public IToolAssemblyModelFileInfo GetModelFileName(ModelComplexity? modelComplexity)
        {
            try
            {
                // Success clears any earlier timeout flag; a null result clears both the file name
                // and the missing components.
                var modelFileInfo = ToolsTreeDataProvider.GetAssemblyModelFilename(this, modelComplexity, SupportsSelectedItemsView);
                FailedDueToTimeout = false;
                ModelFilename = modelFileInfo?.Filename;
                Missing3DComponents = modelFileInfo?.MissingComponents;
                return modelFileInfo;
            }
            catch (TimeoutException)
            {
                // The flag is set before the rethrow, while ModelFilename and Missing3DComponents
                // keep their values from the last success.
                FailedDueToTimeout = true;
                throw;
            }
        }

        #endregion

        public override string ToString()
        {
            return Info.Title;
        }

        #region Helpers

        private void StartNewHistory(IHistoryPage firstPage)
        {
            // Both modes are cleared, so callers that need a mode set it after this call.
            IsInEditMode = false;
            IsInRelatedItemSelectionMode = false;
            ResetPointer();
            // Unlike the constructor's history, this one is built without a reference to the
            // assembly.
            CurrentNavigationHistory = new NavigationHistory();
            CurrentNavigationHistory.AddHistoryPage(firstPage);
        }

        private void AddPage(IHistoryPage page)
        {
            ResetPointer();
            CurrentNavigationHistory.AddHistoryPage(page);
        }

        private void StartFreeFormItemPick(IToolItem toolItem, string rootNodeName)
        {
            // Opens the item's brand tree at its parent node, tied to its machine-side item and
            // side, with false as the fourth argument.
            StartNewHistory(new TreeItemsRootNodeSourceInfo(toolItem.Info.Brand, toolItem.Info.MsToolItemId, toolItem.Info.ParentNodeId, false,
                rootNodeName, toolItem.Info.Side));
        }

        private static bool IsReplacingItem(IToolItem toolItem)
        {
            // Decided by the runtime type of the item info alone.
            return toolItem.Info is ReplacingToolItemInfo;
        }

        private IEnumerable<IToolItem> AllToolItems()
        {
            return SubTree(ToolTreeRootItem);
        }

        private static IEnumerable<IToolItem> SubTree(IToolItem rootItem)
        {
            // Depth first, parent before its workpiece-side neighbors: for root R with neighbors A
            // (which has child C) and B, the order is R, A, C, B.
            if (rootItem == null) yield break;
            yield return rootItem;
            // A null neighbor list ends the walk at this item.
            if (rootItem.WorkpieceSideToolItemNeighbors == null) yield break;
            foreach (var item in rootItem.WorkpieceSideToolItemNeighbors.SelectMany(SubTree))
            {
                yield return item;
            }
        }

        #endregion
    }
}
