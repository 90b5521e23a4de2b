using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.Models;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.ModelViewer;

namespace MiviNor.Interface
{
    /// <summary>
    /// Central contract for building and editing one tool assembly: its tool tree, misc items, 3D
    /// model and feeds and speeds.
    /// </summary>
    public interface IToolAssembly : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer, ISupports3DAssembly
    {
        #region Properties
        List<IMyWorkshopFilterInfo> MyWorkshopSelectedFilters { get; set; }
        /// <summary>
        /// Flag telling whether assembly info should be fetched.
        /// </summary>
        bool FetchAssemblyInfo { get; set; }
        long? SelectedSearchResultId { get; set; }
        ToolItemConnectionMode ToolItemConnectionMode { get; set; }
        bool IsModelAvailable { get; set; }
        /// <summary>
        /// Read-only; a free-form assembly is edited through the free-form pick, edit and swap
        /// methods.
        /// </summary>
        bool IsFreeFormAssembly { get; }
        /// <summary>
        /// Nullable, so no complexity may be chosen yet.
        /// </summary>
        ModelComplexity? ModelComplexity { get; set; }
        long SelectedItem { get; set; }
        string ModelFilename { get; }
        string LoadedModelPath { get; }
        /// <summary>
        /// Tells whether a failure was caused by a timeout.
        /// </summary>
        bool FailedDueToTimeout { get; }
        bool IsModelComponentMissing { get; }
        /// <summary>
        /// Lists the 3D components that are missing when the model is incomplete.
        /// </summary>
        List<IToolAssemblyModelMissingComponent> Missing3DComponents { get; }
        bool IsCurrent { get; }

        /// <summary>
        /// Are we currently editing properties of the assembly (Name, description, ...)?
        /// </summary>
        bool IsInEditMode { get; }

        /// <summary>
        /// True while a related item is being picked for the assembly.
        /// </summary>
        bool IsInRelatedItemSelectionMode { get; }
        IList<IRelatedItemsGroup> RelatedItems { get; }
        IToolAssemblyInfoExtended Info { get; }

        /// <summary>
        /// The root node ItemToolItem of the assembly. Even though the rood node ToolItem isn't a replacing item, it will be used as the root for the tool tree control
        /// </summary>
        IToolItem ToolTreeRootItem { get; }
        IList<IMiscItem> MiscItems { get; }
        IFeedsAndSpeedsDataModel FeedsAndSpeedsDataModel { get; }
        /// <summary>
        /// Id of the tool item that feeds and speeds are tied to.
        /// </summary>
        long FeedSpeedToolItemId { get; }
        IGroupedFilters CurrentFilters { get; }
        IToolAssemblyVisualization ToolAssemblyVisualization { get; set; }
        /// <summary>
        /// Check this before reading FeedsAndSpeedsDataModel.
        /// </summary>
        bool IsFeedsAndSpeedsDataAvailable { get; }
        /// <summary>
        /// Request the Feeds and Speeds data from CE SCC web service
        /// </summary>
        bool RequestFeedsAndSpeedsData();
        /// <summary>
        /// Only the materials listed here are valid for feeds and speeds.
        /// </summary>
        IList<IMaterialDescription> SupportedFeedSpeedMaterials { get; }
        IToolsSourceInfo CurrentToolsSourceInfo { get; }
        IFeedAndSpeedHelper FeedAndSpeedHelper { get; }
        /// <summary>
        /// Limits the tool tree to these brands.
        /// </summary>
        List<Brand> OnlyToolItemTreeBrands { get; }

        #endregion

        #region Action methods

        /// <summary>
        /// By default the replacing item is reverted; navigation history is kept unless asked to
        /// clear it.
        /// </summary>
        void StartPickingRelatedToolItem(IRelatedItemsGroup relatedItemsGroup, IGroupedFilters filterList, Brand brand, bool revertReplacingItem = true, bool clearNavigationHistory = false);

        /// <summary>
        ///     Start to insert/swap a toolitem in the tool tree structure.
        /// </summary>
        /// <param name="freeFormItemGroup">
        ///     The tool side group of current selected item in the tool
        ///     tree.
        /// </param>
        /// <param name="rootNodeId">The tool side root node id of current selected item in the tool tree.</param>
        /// <param name="showFilterOnRootPage">The value that indicate if the filter should be shown on the root page.</param>
        /// <param name="isForInsertAbove">The value that indicates if this is for insert above.</param>
        void StartPickingToolItemForFreeForm(IFreeFormRelatedItemsGroup freeFormItemGroup, long rootNodeId, Brand brand, bool showFilterOnRootPage, bool isForInsertAbove);
        /// <summary>
        /// Returns the misc item created from the given info.
        /// </summary>
        IMiscItem AddMiscItem(IMiscItemInfo miscItemInfo);
        void DeleteMiscItem(IMiscItemInfo miscItemInfo);

        /// <summary>
        /// Replace MISC item
        /// </summary>
        /// <param name="objectIdOld">ObjectId of item to remove.</param>
        /// <param name="objectIdNew">ObjectId of item to add.</param>
        /// <exception cref="System.InvalidOperationException">Cannot replace Misc item from CE SCC.</exception>
        IMiscItem ReplaceMiscItem(long objectIdOld, long objectIdNew);
        /// <summary>
        /// Returns the ids of every object affected, since one add can change several items.
        /// </summary>
        IList<long> AddToolItem(IToolItemInfoExtended toolItemInfoExtended, bool deleteReplacingItems = false, bool updateTree = true);
        /// <summary>
        /// With updateTree false, the tree is not rebuilt, so a later UpdateToolTree is needed.
        /// </summary>
        void DeleteToolItem(IToolItemInfoExtended toolItemInfoExtended, bool updateTree = true);

        /// <summary>
        /// Update assembly associated to the job
        /// </summary>
        /// <param name="toolItemInfoExtended">The information of the new tool item that will be added, Overridden, or delete.</param>
        /// <param name="deleteReplacingItems">The condition of deleting the replacing item.</param>
        /// <param name="updateTree">
        ///     The condition of the tool item tree need to be updated. (default to true)
        ///     So this parameter can give a more flexible way of updating item tree
        /// </param>
        /// <returns>Affected object id.</returns>
        long UpdateToolAssemblyItems(IToolItemInfoExtended toolItemInfoExtended, bool deleteReplacingItems = false, bool updateTree = true);
        /// <summary>
        /// Applies the current filters to the assembly.
        /// </summary>
        void ApplyFilters();

        /// <summary>
        /// Activates the Feed and Speeds page
        /// </summary>
        void StartFeedsAndSpeeds();

        /// <summary>
        /// This function loads brands and waits for the work to complete.
        /// </summary>
        /// <param name="assemblyInfo">The tool assembly tree information.</param>
        void LoadBrandsAndWaitForCompletion(IToolAssemblyInfo assemblyInfo);
        /// <summary>
        /// Enters edit mode for the assembly's own properties.
        /// </summary>
        void StartEditingAssembly();
        /// <summary>
        /// A rootNodeId of 0 is the default start node; filters are locked unless canEditFilters is
        /// true.
        /// </summary>
        void StartBuildingNew(Brand brand, long rootNodeId = 0, bool canEditFilters = false);
        void StartCustomToolSearch(Brand brand);
        void StartBuildingNewFromNode(long nodeId, Brand brand);
        void GoToQuickSearchSelectedItem(long nodeId, Brand brand);
        /// <summary>
        /// Two overloads: one takes a live tree item, the other a catalog object id and its brand.
        /// </summary>
        void ReplaceToolItem(IToolItem toolItem);
        void ReplaceToolItem(long objectId, Brand brand);

        /// <summary>
        /// Replaces existing misc with new one
        /// </summary>
        /// <param name="replaceMisc">The current misc information.</param>
        void ReplaceMiscItem(IMiscItemInfo replaceMisc);
        /// <summary>
        /// Edits a tool item in a normal assembly.
        /// </summary>
        void EditToolItem(IToolItem toolItem);
        /// <summary>
        /// Free-form variants also take the name of the root node.
        /// </summary>
        void EditFreeFormToolItem(IToolItem toolItem, string rootNodeName);
        void SwapToolItem(IToolItem toolItemToBeSwapped);
        void SwapFreeFormToolItem(IToolItem toolItemToBeSwapped, string rootNodeName);
        /// <summary>
        /// Tells whether the assembly has more than one item.
        /// </summary>
        bool HasMoreThanOneItem { get; }
        /// <summary>
        /// Checks the subtree under the given root for replacing items.
        /// </summary>
        bool HasReplacingToolItem(IToolItem rootItem);
        bool IsToolItemTreeAvailable { get; }
        bool HasOnlyOneItemToReplace { get; }

        /// <summary>
        /// Tells the current tools source list that we want to search a tool for the specified feature
        /// </summary>
        /// <param name="feature">The feature that will be searched</param>
        void StartToolAdvisorSearch(IFeature feature = null);
        void StartQuickSearch();

        /// <summary>
        /// This function runs a search of products based on a machining feature.
        /// </summary>
        /// <param name="feature">The selected machining feature.</param>
        /// <param name="parameters">Dictionary of all the machining feature parameter.</param>
        /// <param name="units">The selected units.</param>
        /// <param name="machineId">The unique id of the machine.</param>
        /// <param name="machineComponentId">The unique of the machine component.</param>
        void StartAdvisorFeatureStrategy(IMachiningFeature feature, Dictionary<string, string> parameters, Units units, long machineId, long machineComponentId);

        /// <summary>
        /// Evaluates machining sequence.
        /// </summary>
        /// <param name="sequence">The sequence to evaluate.</param>
        /// <param name="parameters">Dictionary of all the sequence's parameters.</param>
        /// <param name="featureId">The unique id of the machining feature.</param>
        /// <param name="unit">The selected units.</param>
        /// <param name="machineId">The identifier of the machine.</param>
        /// <param name="machineComponentId">The machine component identifier.</param>
        void EvaluateMachiningSequence(IToolSelectorSequenceExt sequence, Dictionary<string, string> parameters, long featureId, Units unit, long machineId, long machineComponentId);

        /// <summary>
        /// Starts searching for products based on a machining feature and the specific sequence group.
        /// </summary>
        /// <param name="sequenceGroup">the specific sequence group.</param>
        void StartAdvisorFeatureSequenceGroup(IMachiningSequenceGroup sequenceGroup);
        #endregion

        #region Public/Internal methods

        /// <summary>
        /// Called from other pages to add a tool into the assembly shash
        /// </summary>
        /// <param name="toolItemInfoExtended">The tool to add</param>
        /// <param name="ignoreLastSelectedRelatedItemsGroup">to ignore last selected related items group.</param>
        /// <returns>The list of item object ids changed.</returns>
        IList<long> AddToolItemCore(IToolItemInfoExtended toolItemInfoExtended, bool ignoreLastSelectedRelatedItemsGroup = false);

        /// <summary>
        /// Insert a tool item in the tool item tree
        /// </summary>
        /// <param name="toolItemInfoExtended">The new tool item to be inserted</param>
        /// <param name="releatedItemsGroup">The selected group from the filter modal.</param>
        /// <returns>The object id of newly inserted item.</returns>
        long InsertToolItem(IToolItemInfoExtended toolItemInfoExtended, IRelatedItemsGroup releatedItemsGroup);

        /// <summary>
        /// Does the tool assembly has tools that are obsolete
        /// </summary>
        bool HasObsoleteTools { get; }

        /// <summary>
        /// Does the tool assembly tree have an obsolete item
        /// </summary>
        bool HasObsoleteItemInToolTree { get; }

        /// <summary>
        /// Does the tool assembly has tools that are superseded, which means they have a substitute
        /// </summary>
        bool HasObsoleteSpareParts { get; }

        /// <summary>
        /// would look at the assembly and the user workgroup level to see if it needs a feeds and speed recalculation
        /// </summary>
        bool IsFeedsAndSpeedsCalculationRequired { get; }

        /// <summary>
        /// Get the list of of active filters of this tool assembly
        /// </summary>
        IGroupedFilters ActiveFilters { get; }

        /// <summary>
        /// Call the web service for the tool items tree root
        /// </summary>
        /// <param name="returnCached">Whether to return cached value</param>
        /// <returns>The severver root node root</returns>
        IToolItem GetToolTreeRoot(bool returnCached = true);

        /// <summary>
        /// Called when we need to update the tool tree when it was changed from an other page (Example Job Management)
        /// </summary>
        void UpdateToolTree();

        /// <summary>
        ///     Request all connectable toolItems between two points of the same side (machine side, or workpice side)
        /// </summary>
        /// <param name="msAssemblyToolItem">The starting point tool item</param>
        /// <param name="wpsAssemblyToolItem">The ending point tool item</param>
        /// <returns>The list of connectable item information groups between the two point</returns>
        IList<IRelatedItemsGroup> GetConnectableItemsInformationForInsertingGroups(IToolItem msAssemblyToolItem, IToolItem wpsAssemblyToolItem);
        /// <summary>
        /// Rebuilds the tool tree of the assembly.
        /// </summary>
        void ReloadAssemblyToolTree();
        /// <summary>
        /// Refreshes the product info of the tool items.
        /// </summary>
        void RefreshToolItemProductInfos();
        /// <summary>
        /// Keyed by tool item object id.
        /// </summary>
        Dictionary<long, IToolExtensionInfo> GetToolItemsExtensionInfo();
        /// <summary>
        /// Overload that builds a misc item from free-form tool item info.
        /// </summary>
        IMiscItem AddMiscItem(IFreeFormToolItemInfo freeFormToolItemInfo);
        /// <summary>
        /// A null complexity asks for the model file without a chosen complexity.
        /// </summary>
        IToolAssemblyModelFileInfo GetModelFileName(ModelComplexity? modelComplexity);

        /// <summary>
        ///     Request the list of miscellaneous added to the current tool assembly
        /// </summary>
        /// <returns>The miscellaneous list</returns>
        IList<IMiscItemInfo> GetMiscItems();
        /// <summary>
        /// Tells whether any 3D model is available.
        /// </summary>
        bool IsAnyModelAvailable { get; }
        /// <summary>
        /// Ranks tool items from the ranked items source.
        /// </summary>
        void RankToolItems(IRankedItemsSourceInfo rankedItemsSourceInfo);
        /// <summary>
        /// Starts the prerequisites needed before ranking.
        /// </summary>
        void StartRankingPrerequisites(IRankingPropertiesSourceInfo rankingPropertiesSourceInfo);

        /// <summary>
        /// Update the <paramref name="miscItemInfo"/> enhancedit information in the Item.info 
        /// </summary>
        /// <param name="miscItemInfo">The new misc info</param>
        /// <returns>Indicate if the update was done</returns>
        bool UpdateMiscItemInfo(IMiscItemInfo miscItemInfo);
        /// <summary>
        /// Root of the machining feature tree.
        /// </summary>
        IFeatureItemsRootNodeSourceInfo FeatureTreeRoot { get; }

        /// <summary>
        ///     Gets the last selected related items group.
        /// </summary>
        IRelatedItemsGroup LastSelectedRelatedItemsGroup { get; }
        /// <summary>
        /// Group info kept between starting a free-form swap or insert and completing it.
        /// </summary>
        IFreeFormRelatedItemsGroup FreeFormSwapInsertGroupInfo { get; set; }
        /// <summary>
        /// These flags let navigation skip directly to the selected related item or to a terminal
        /// node.
        /// </summary>
        bool ShouldFastForwardToSelectedRelatedItem { get; set; }
        bool ShouldFastForwardToTerminalNode { get; set; }

        /// <summary>
        ///  The tool item that is being added to tool assembly
        /// </summary>
        IToolItem LastEditedToolItem { get; }

        /// <summary>
        /// The Terminal node id which was last inserted.
        /// </summary>
        /// <value>The last terminal node id.</value>
        long? LastTerminalNodeId { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [supports selected items view].
        /// </summary>
        /// <value><c>true</c> if [supports selected items view]; otherwise, <c>false</c>.</value>
        bool SupportsSelectedItemsView { get; set; }

        #region MC STUDIO

        /// <summary>
        /// This function performs an advance advisor search.
        /// </summary>
        /// <param name="adapterAdvisorPropertiesSourceInfo">The properties that will be used to refine the search.</param>
        void StartAdapterAdvisor(IAdapterAdvisorPropertiesSourceInfo adapterAdvisorPropertiesSourceInfo);

        /// <summary>
        /// The search results will be fetched from the cloud.
        /// </summary>
        /// <param name="rankedItemsSourceInfo">Info about the ranked items.</param>
        void FetchAdapterAdvisorResults(IAdapterAdvisorRankedItemsSourceInfo rankedItemsSourceInfo);

        /// <summary>
        ///  Starts the process of adding a new machine to the MiviNor account.
        /// </summary>
        void StartAddNewMachine();

        #endregion

        #endregion  
    }
}
