namespace MiviNor.CommonMobile.Presenters.TreeView
{
    using MiviNor.API.Provider.ToolItemsProvider;
    using MiviNor.Client.Infrastructure;
    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Client.Infrastructure.Analytics;
    using MiviNor.Client.Infrastructure.Data;
    using MiviNor.Client.Infrastructure.Factories;
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.Client.Infrastructure.View_Models.Items;
    using MiviNor.Client.Infrastructure.ViewModels;
    using MiviNor.CommonMobile.Helpers;
    using MiviNor.CommonMobile.Interfaces;
    using MiviNor.CommonMobile.Models;
    using MiviNor.CommonMobile.Presenters.Filters;
    using MiviNor.CommonMobile.Tasks;
    using MiviNor.Common;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.Core;
    using MiviNor.Data;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.Filters;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Mcd;
    using MiviNor.Interface;
    using MiviNor.Interface.ApiManagers;
    using MiviNor.Interface.ApplicationData;
    using MiviNor.Interface.ProductTree;
    using MiviNor.Interface.Provider;
    using static MiviNor.CommonMobile.Logger;
    using MiviNor.MobilePresenters;
    using MiviNor.MobilePresenters.Presenters.TreeView.Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Base presenter for the tree view
    /// </summary>
    /// <typeparam name="T">The type of nodes in the tree</typeparam>
    public abstract class TreeViewPresenter2Base<T>
        where T : IHistoryPage
    {
        /// <summary>
        /// The workflow aggregator
        /// </summary>
        protected readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// The create temp tool assembly task
        /// </summary>
        protected readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;

        /// <summary>
        /// The tool items provider
        /// </summary>
        protected readonly ToolItemsProvider _toolItemsProvider;

        /// <summary>
        /// The filters presenter
        /// </summary>
        protected readonly FiltersPresenter _filtersPresenter;
        
        /// <summary>
        /// The session
        /// </summary>
        protected readonly ISession _session;

        /// <summary>
        /// The user
        /// </summary>
        protected readonly IUser _user;

        /// <summary>
        /// Producer of the navigation bar model
        /// </summary>
        protected readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewPresenter2Base{T}" /> class.
        /// </summary>
        /// <param name="workflowAggregator">The workflow aggregator.</param>
        /// <param name="createTempToolAssemblyTask">The create temp tool assembly task.</param>
        /// <param name="toolItemsProvider">The tool items provider.</param>
        /// <param name="filtersPresenter">The filters presenter</param>
        /// <param name="session">The session.</param>
        /// <param name="user">The user</param>
        /// <param name="navigationBarModelProducer">The navigation bar producer</param>
        public TreeViewPresenter2Base(
            IWorkflowAggregator workflowAggregator,
            CreateTempToolAssemblyTask createTempToolAssemblyTask,
            ToolItemsProvider toolItemsProvider,
            FiltersPresenter filtersPresenter,
            ISession session,
            IUser user,
            NavigationBarModelProducer2 navigationBarModelProducer)
        {
            this._workflowAggregator = workflowAggregator;
            this._createTempToolAssemblyTask = createTempToolAssemblyTask;
            this._toolItemsProvider = toolItemsProvider;
            this._user = user;
            this._filtersPresenter = filtersPresenter;
            this._session = session;
            this._navigationBarModelProducer = navigationBarModelProducer;
        }

        /// <summary>
        /// Gets the data provider for the current window.
        /// </summary>
        /// <typeparam name="T1">Type of the data service provider.</typeparam>
        /// <returns>The data provider for the current assembly window.</returns>
        private T1 GetProvider<T1>() where T1 : IDataServiceProvider
        {
            // Looks up the provider with Brand.Undefined, so it does not depend on a particular
            // brand.
            return this._workflowAggregator.ApplicationContext.GetProvider<T1>(Enumerations.Enum.Brand.Undefined);
        }
        
        /// <summary>
        /// Gets the user
        /// </summary>
        /// <returns>The user</returns>
        private IUser GetUser()
        {
            return _workflowAggregator.User;
        }

        /// <summary>
        /// Gets the current job
        /// </summary>
        /// <returns>The current job; null, if none</returns>
        private IJob GetCurrentJob()
        {
            return _workflowAggregator.ApplicationContext.GetCurrentJob();
        }

        /// <summary>
        /// Creates the tree view model
        /// </summary>
        /// <param name="toolAssembly">The assembly</param>
        /// <param name="treeNode">The tree node</param>
        /// <param name="model">The model</param>
        /// <returns>The tree view model</returns>
        protected TreeViewModel CreateModelBase(IToolAssembly toolAssembly, T treeNode, TreeViewPresenter2.Model model)
        {
            NavigationBarModel navigationBarModel = GenerateNavigation(toolAssembly, treeNode);

            ToolItemNodeViewModel dalViewModel = new ToolItemNodeViewModel(_workflowAggregator.ApplicationContext);
            TreeViewModel result = null;
            SmartSearchTreeViewTopPanel topPanel = null;
            try
            {
                IGroupedFilters filters = GetFilters(treeNode);
                IToolsSourceInfo toolsSourceInfo = treeNode as IToolsSourceInfo;
                IItemsSourceInfo itemsSourceInfo = toolsSourceInfo as IItemsSourceInfo;
                Units unit = GetUser().Preferences.BaseUnit;
                string destinationUnitName = unit.Equals(Units.Metric) ? "Metric" : "Inch";
                IEnumerable<IToolsSourceInfo> treeChildren;

                if (toolsSourceInfo != null && toolsSourceInfo.IsForCustomToolSearch)
                {
                    IToolsTreeDataProvider toolsTreeDataProvider = GetProvider<IToolsTreeDataProvider>();
                    // Custom tool search replaces the node's own filters with provider filters in
                    // the user's filter unit. An unsaved assembly (Id 0) is passed as null.
                    filters = toolsTreeDataProvider.GetFilters(
                        toolsSourceInfo,
                        this._user.Preferences.FilterUnit,
                        toolAssembly.Info.Id != 0 ? toolAssembly.Info.Id : (long?)null,
                        false,
                        toolsSourceInfo.IsForCustomToolSearch);
                }

                if (itemsSourceInfo != null)
                {
                    // Item-source nodes take their children and filters from the item provider
                    // instead of GetTreeChildren. Here itemsSourceInfo is always non-null, so the
                    // fallback group label follows IsMachineSideRelated.
                    var toolsSourceInfoAndGroupedFilters = GetProvider<IToolItemsProvider>().GetToolItems(toolsSourceInfo as ITreeItemsNodeSourceInfo, itemsSourceInfo == null ? null : (itemsSourceInfo.IsMachineSideRelated ? Resource.UnknownMachineGroup : Resource.UnknownWorkpieceGroup), this._session);
                    treeChildren = toolsSourceInfoAndGroupedFilters.ToolsSourceInfos;
                    TreeViewPresenter2Base<T>.SetFiltersInAssembly(toolAssembly, dalViewModel, toolsSourceInfoAndGroupedFilters);
                }
                else
                {
                    treeChildren = GetTreeChildren(toolAssembly, treeNode, filters, dalViewModel);
                }

                // Handle result
                IItemsSourceInfo itemsSourceInfo1 = toolsSourceInfo as IItemsSourceInfo;
                if (itemsSourceInfo1 != null)
                {
                    if (itemsSourceInfo1.IsRankingSupported)
                    {
                        topPanel = new SmartSearchTreeViewTopPanel(FindView.Search, () =>
                        {
                            // The lambda captures result and topPanel. result is assigned further
                            // down, so this click must not run before the model is built. Here
                            // result is only read at click time.
                            result.LoadingTask = TaskHelper.StartNewLongRunning(() =>
                            {
                                dalViewModel.ViewType = FindView.RankView;
                                topPanel.SetCurrentView(dalViewModel.ViewType);
                            }, true);
                        });
                    }
                    if (itemsSourceInfo1.IsRankingSupported && toolAssembly.IsPointerNewPage)
                    {
                        AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.SmartSearch, AnalyticsActivityName.Manual_New, toolsSourceInfo.NameEnglish);
                    }
                }

                // A null children list yields a null model with no error message. An empty list
                // instead goes on and shows the no-results message.
                if (treeChildren == null)
                {
                    return null;
                }

                bool hasSideAssociated = itemsSourceInfo != null && itemsSourceInfo.HasSideAssociated;
                // This is set early and set again in UpdateBrandSwitch. The early value stands if
                // a fast-forward branch returns before UpdateBrandSwitch runs.
                _workflowAggregator.Activity.ApplicationActions.CanSwitchBrand = !hasSideAssociated;

                List<IToolsSourceInfo> toolsSourceInfos = treeChildren.ToList();
                IToolsSourceInfo currentTreeNode = toolAssembly.Pointer as IToolsSourceInfo;

                long lastSelectedId = 0;
                long currentNodeId = 0;

                // The pointer's node id keys the remembered selection per parent. When there is no
                // pointer, both ids stay 0 and no row is marked selected, since no child is
                // expected to have id 0.
                if (currentTreeNode != null)
                {
                    currentNodeId = currentTreeNode.NodeId;
                    this._workflowAggregator.PresentationController.__searchController._toolItemNodeViewModel.ParentToSelectedNodeDictionary_.TryGetValue(currentNodeId, out lastSelectedId);
                }

                List<ToolItemHierarchicalGroupViewModel> hierarchicalTreeViewModels = MiviNor.Client.Infrastructure.Factories.DataToViewModelFactory.CreateToolItemHierarchicalGroupViewModels(
                    toolsSourceInfos,
                    _workflowAggregator.ApplicationContext,
                    dalViewModel.SetLastSelectedNode);

                Action<IToolsSourceInfo, SingleTreeItemModel> treeItemModelFactory = (x, singleTreeItem) =>
                {
                    string title = GetTreeNodeTitle(x, treeNode);

                    singleTreeItem.ChildrenCount = x.ChildCount;
                    singleTreeItem.Id = x.NodeId;
                    singleTreeItem.Image = ImagePathProvider.Instance.GetImagePath(x.ImageName, x.Brand);
                    singleTreeItem.Title = title;
                    singleTreeItem.IsTerminalNode = x.IsTerminalNode;
                    singleTreeItem.Branding = _workflowAggregator.CurrentBranding;
                    singleTreeItem.OnClick = GetClickAction(currentNodeId, x);
                    singleTreeItem.OverlayImage1 = new OverlayImage() 
                    {
                        Image = GetOverlayImagePath(x)
                    };
                    singleTreeItem.OverlayImage2 = GetOverlayImageForTooltip(x);
                    singleTreeItem.IsSelected = lastSelectedId == x.NodeId;
                };

                // With unit toggling, a child whose SecondaryName equals the user's base unit name
                // is dropped. For example, a Metric user gets destinationUnitName "Metric", so
                // children tagged "Metric" are hidden and children tagged "Inch" or with no tag
                // stay.
                if (ClientBranding.Instance.SelectedBrand.AllowUnitToggle)
                {
                    toolsSourceInfos = toolsSourceInfos.Where(n =>
                        n.SecondaryName == null || n.SecondaryName != destinationUnitName)
                        .ToList();
                }

                var hierarchicalTreeItems = toolsSourceInfos.Select(x =>
                    {
                        SingleTreeItemModel treeItemModel = new SingleTreeItemModel();
                        treeItemModelFactory(x, treeItemModel);
                        return treeItemModel;
                    }).ToList();

                // The hierarchical model is used only when the factory returned groups. Otherwise
                // a flat TreeViewModel is built, and both get the same flat Items list.
                if (hierarchicalTreeViewModels != null && hierarchicalTreeViewModels.Any())
                {
                    result = new HierarchicalTreeViewModel()
                    {
                        HierarchicalItems = new List<HierarchicalSingleTreeItemModel>()
                    };

                    (result as HierarchicalTreeViewModel).HierarchicalItems =
                        ConvertHierarchicalItems(hierarchicalTreeViewModels, treeItemModelFactory);
                }
                else
                {
                    result = new TreeViewModel();
                }

                var assembly = toolAssembly;
                // This must be worked out before the branches below, because the shouldFastForward
                // branch clears the assembly flags it reads. It is true only for related-items
                // nodes whose last terminal node is still among the filtered children.
                bool shouldFastForward = toolsSourceInfo is IRelatedItemsSourceInfo &&
                    assembly.ShouldFastForwardToTerminalNode &&
                    (assembly.LastTerminalNodeId != null &&
                    toolsSourceInfos.Any(p => p.NodeId == assembly.LastTerminalNodeId.Value));

                result.Items = hierarchicalTreeItems;
                result.NavigationBarModel = navigationBarModel;
                result.DalViewModel = dalViewModel;
                result.TopPanel = topPanel;

                bool fastForward = false;
                // Skips ahead only when the filtered list holds exactly one child and it is a
                // terminal node. If nothing was selected, that single child becomes the current
                // node.
                if (toolsSourceInfos.Count() == 1 && toolsSourceInfos.First().IsTerminalNode)
                {
                    currentTreeNode = currentTreeNode ?? toolsSourceInfos.First();
                    fastForward = ToolItemNodeViewModel.FastForwardRequired(toolsSourceInfos);
                }

                // When the brand allows unit toggling and a child is named "Inch" or "Metric", the
                // unit level is skipped. With BaseUnit Metric the "Inch" node is pushed, otherwise
                // the "Metric" node. Returning null here tells the caller no view is built,
                // because navigation has already moved on.
                if (ClientBranding.Instance.SelectedBrand.AllowUnitToggle &&
                    toolsSourceInfos.Any(t => t.Name != null && (t.Name.Equals("Inch") || t.Name.Equals("Metric"))))
                {
                    IToolsSourceInfo firstUnitSourceInfo;
                    if (GetUser().Preferences.BaseUnit == Units.Metric)
                    {
                        // FirstOrDefault gives null if no child is named "Inch". The Any check above
                        // can pass on a "Metric" child alone, and then the list is shown as is.
                        firstUnitSourceInfo = toolsSourceInfos.FirstOrDefault(t => t.Name == "Inch");
                    }
                    else
                    {
                        firstUnitSourceInfo = toolsSourceInfos.FirstOrDefault(t => t.Name == "Metric");
                    }

                    if (firstUnitSourceInfo != null)
                    {
                        result.DalViewModel._observableTreeRootNodeId = firstUnitSourceInfo.NodeId;
                        assembly.CurrentNavigationHistory.AddHistoryPage(firstUnitSourceInfo);
                        return null;
                    }
                }

                if (fastForward)
                {
                    // Without a current job the single terminal child is not pushed, and only null
                    // is returned.
                    if (GetCurrentJob() != null)
                    {
                        assembly.CurrentNavigationHistory.ReplaceCurrentPage(toolsSourceInfos.First());
                    }

                    return null;
                }

                // The two flags are cleared before the page is pushed, so the pushed page does not
                // skip ahead again. AddHistoryPage errors are logged and dropped, so the method
                // still returns null.
                if (shouldFastForward)
                {
                    assembly.ShouldFastForwardToTerminalNode = false;
                    assembly.ShouldFastForwardToSelectedRelatedItem = false;

                    // The First fallback is only reached if the node is gone. shouldFastForward
                    // already proved it is present, so this fallback does not run here.
                    IToolsSourceInfo terminalIToolsSourceInfo = toolsSourceInfos.FirstOrDefault(p => p.NodeId == assembly.LastTerminalNodeId.Value) ?? toolsSourceInfos.First();

                    try
                    {
                        assembly.CurrentNavigationHistory.AddHistoryPage(terminalIToolsSourceInfo);
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Error in AddHistoryPage {ex}");
                    }

                    return null;
                }

                // This runs only after an edit in related-items mode, when the last edited tool is
                // Inactive. The flag is cleared first so the jump happens once. The node that
                // holds the edited object is pushed, falling back to the first child, and First
                // throws if the list is empty.
                if (currentTreeNode is IRelatedItemsSourceInfo && assembly.IsInEditMode && assembly.ShouldFastForwardToSelectedRelatedItem && assembly.LastEditedToolItem != null && assembly.LastEditedToolItem.Info.ToolStatus == ToolStatus.Inactive)
                {
                    assembly.ShouldFastForwardToSelectedRelatedItem = false;
                    IToolsSourceInfo lastEditedIToolsSourceInfo = toolsSourceInfos.FirstOrDefault(p => p.ToolItemsList.AnyOpt(r => r.ObjectId == assembly.LastEditedToolItem.Info.ObjectId)) ?? toolsSourceInfos.First();
                    assembly.SelectedSearchResultId = assembly.LastEditedToolItem.Info.ObjectId;

                    try
                    {
                        assembly.CurrentNavigationHistory.AddHistoryPage(lastEditedIToolsSourceInfo);
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Error in AddHistoryPage {ex}");
                    }

                    return null;
                }

                result.DalViewModel.Nodes = new ObservableCollection<ToolItemGroupViewModel>((IEnumerable<ToolItemGroupViewModel>)MiviNor.Client.Infrastructure.Factories.DataToViewModelFactory.CreateToolItemGroupViewModels(toolsSourceInfos, result.DalViewModel, result.DalViewModel.SetLastSelectedNode));

                bool switchToVisibility = false;
                // Any exception from SwitchToVisibility is swallowed and treated as false, so the
                // unit bottom panel is simply left out.
                try
                {
                    switchToVisibility = result.DalViewModel.SwitchToVisibility;
                }
                catch (Exception)
                {
                }

                if (switchToVisibility)
                {
                    result.BottomPanel = new SwitchUnitsTreeViewBottomPanel(result.DalViewModel, model);
                }

                // The no-results message is set both on the model (when one is given) and on the
                // result itself.
                if (hierarchicalTreeItems.Count == 0 && model != null)
                {
                    model.ExceptionMessage = DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel();
                }

                result.NotificationMessage = hierarchicalTreeItems.Count == 0 ? DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel() : null;

                UpdateBrandSwitch(assembly, hasSideAssociated, shouldFastForward);

                if (this._filtersPresenter != null)
                {
                    result.Filters = this.CreateFiltersIntegration(toolAssembly, treeNode);
                }

                return result;
            }
            catch (Exception ex)
            {
                if (model != null)
                {
                    model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex);
                }

                return result;
            }
        }

        /// <summary>
        /// Updates whether switching brand/root should be allowed
        /// </summary>
        /// <param name="assembly">The assembly</param>
        /// <param name="hasSideAssociated">Whether this displays either a work-piece material or machine spindle, not both</param>
        /// <param name="shouldFastForward">Whether we're going to skip forward directly to a terminal node</param>
        private void UpdateBrandSwitch(IToolAssembly assembly, bool hasSideAssociated, bool shouldFastForward)
        {
            IActivity activity = this._workflowAggregator.Activity;
            ApplicationConfiguration configuration = this._workflowAggregator.Configuration;

            var relatedItemsSourceInfo = assembly.Pointer as IRelatedItemsSourceInfo;
            // In a private-label app flagged by IsMcApp, while in related-item selection mode,
            // brand switching stays on when the selected brand allows it, even if a side is
            // associated.
            if (configuration.AppIdentity.PrivateLabel.IsMcApp() && relatedItemsSourceInfo != null && assembly.IsInRelatedItemSelectionMode && ClientBranding.Instance.SelectedBrand.CanSwitchBrandInRelatedMode)
            {
                activity.ApplicationActions.CanSwitchBrand = true;
            }
            else
            {
                // We don't want to change root categories if they'll be skipped because they only lead to one material or one spindle
                activity.ApplicationActions.CanSwitchBrand = !(hasSideAssociated || shouldFastForward);
            }
        }

        /// <summary>
        /// Sets the filters in the tool assembly and view model to the given filters
        /// </summary>
        /// <param name="toolAssembly">The assembly</param>
        /// <param name="dalViewModel">The d a l view model</param>
        /// <param name="treeResult">The filter provider result used by the d a l view model</param>
        protected static void SetFiltersInAssembly(IToolAssembly toolAssembly, ToolItemNodeViewModel dalViewModel, IToolsSourceInfoAndGroupedFilters treeResult)
        {
            // Save filter to current item if we have any filters and if we have a node to set them on
            if (treeResult.GroupedFilters?.Count > 0 && toolAssembly.CurrentToolsSourceInfo != null)
            {
                toolAssembly.CurrentToolsSourceInfo.FilterList = treeResult.GroupedFilters;
            }

            if (dalViewModel != null)
            {
                dalViewModel._toolItemsAndGroupedFilters = treeResult;
            }
        }

        /// <summary>
        /// Converts the given hierarchical nodes based on ui item treeview conversion
        /// </summary>
        /// <param name="hierarchicalNodes">Nodes that contains children</param>
        /// <param name="treeItemModelFactory">Item factory</param>
        /// <returns>The converted list</returns>
        private List<HierarchicalSingleTreeItemModel> ConvertHierarchicalItems(List<ToolItemHierarchicalGroupViewModel> hierarchicalNodes, Action<IToolsSourceInfo, SingleTreeItemModel> treeItemModelFactory)
        {
            List<HierarchicalSingleTreeItemModel> hierarchicalItems = new List<HierarchicalSingleTreeItemModel>();
            foreach (var hierarchicalNode in hierarchicalNodes)
            {
                HierarchicalSingleTreeItemModel uiItem = new HierarchicalSingleTreeItemModel();
                treeItemModelFactory(hierarchicalNode.HierarchicalTreeItemsNodeSourceInfo, uiItem);
                uiItem.IsRootNode = hierarchicalNode.IsRootNode;
                // Recursion depth follows the group nesting. ChildNodes must be non-null at every
                // level, because null would throw in the foreach.
                uiItem.Children = ConvertHierarchicalItems(hierarchicalNode.ChildNodes, treeItemModelFactory);
                // Hierarchical rows never show the description tooltip. This is set after the
                // factory call on purpose, so it overrides what the factory filled in.
                uiItem.OverlayImage2 = null;
                hierarchicalItems.Add(uiItem);
            }

            return hierarchicalItems;
        }

        #region Filters
        /// <summary>
        /// Gets the filters for a given node.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns>Filter list.</returns>
        internal static IGroupedFilters GetFilters(IToolsSourceInfo treeNode)
        {
            // For these two brand and node id pairs the PumpTypeForToolSearch filter is deselected
            // and its selection cleared before use. The cast throws if any flat filter is not an
            // IUnitsBasedFilterBase.
            if (((treeNode.Brand == Enumerations.Enum.Brand.SwissToolM && treeNode.NodeId == 3549607) ||
                (treeNode.Brand == Enumerations.Enum.Brand.Vanguard && treeNode.NodeId == 3544848)) && (treeNode.FilterList != null && treeNode.FilterList.FlatFilters != null))
            {
                var filterToHide = treeNode.FilterList.FlatFilters.FirstOrDefault(x => x.FilterPropertyId == PropId.PumpTypeForToolSearch);
                if (filterToHide != null)
                {
                    filterToHide.IsSelected = false;
                    var filterSelectableVals = filterToHide as FilterSelectableValues<IObjectDisplayInfo<string>>;
                    if (filterSelectableVals != null)
                    {
                        filterSelectableVals.CleanupSelection();
                    }
                }
            }

            return treeNode.FilterList;
        }
        #endregion

        #region image helpers
        /// <summary>
        /// Gets the tree node title.
        /// </summary>
        /// <param name="toolsSourceInfo">The tools source information.</param>
        /// <param name="parentTreeNode">The parent tree node.</param>
        /// <returns>The node title.</returns>
        internal static string GetTreeNodeTitle(ISourceInfo toolsSourceInfo, IHistoryPage parentTreeNode)
        {
            string title = toolsSourceInfo.Name;
            // A node with no name gets the parent's unknown-group label: machine when the parent
            // is machine-side related, otherwise workpiece. Without an items-source parent, the
            // empty title is returned unchanged.
            if (string.IsNullOrEmpty(title))
            {
                IItemsSourceInfo itemsSourceInfo = parentTreeNode as IItemsSourceInfo;
                if (itemsSourceInfo != null)
                {
                    title = itemsSourceInfo.IsMachineSideRelated ? Resource.UnknownMachineGroup : Resource.UnknownWorkpieceGroup;
                }
            }

            return title;
        }

        /// <summary>
        /// Gets the overlay image path.
        /// </summary>
        /// <param name="toolsSourceInfo">The tool source information.</param>
        /// <returns>The image path</returns>
        private string GetOverlayImagePath(IToolsSourceInfo toolsSourceInfo)
        {
            if (this._toolItemsProvider.IsTreeItemNew(this._workflowAggregator.CurrentBranding.BrandingItem.Brand, toolsSourceInfo.NodeId))
            {
                return "/Icons/FromDesktop/new.png";
            }

            return null;
        }

        /// <summary>
        /// Gets the overlay image for tooltip. Returns Null if no image. FormattedText if there's a description or the product name
        /// </summary>
        /// <param name="toolsSourceInfo">The tools source information.</param>
        /// <returns>OverlayImage</returns>
        private OverlayImage GetOverlayImageForTooltip(IToolsSourceInfo toolsSourceInfo)
        {
            IToolsTreeDataProvider provider = this._workflowAggregator.ApplicationContext.GetProvider<IToolsTreeDataProvider>(toolsSourceInfo.Brand);

            // Returns no tooltip when the node's brand has no tree data provider.
            if (provider == null)
            {
                return null;
            }

            IList<string> description = provider.GetDescription(toolsSourceInfo);
            bool hasDescription = description != null && description.Count > 0;
            bool hasProductName = !string.IsNullOrEmpty(toolsSourceInfo.SecondaryName);

            if (!hasDescription && !hasProductName)
            {
                return null;
            }

            // Bullets are added only when there are at least two description lines and the node
            // brand's branding enables them. A single line is shown plain.
            string bullet = hasDescription && description.Count > 1 && this._workflowAggregator.GetBrandingForBrand(toolsSourceInfo.Brand).BrandingItem.ShowBulletsInArtworkView ? "● " : "";

            FormattedText formattedText = new FormattedText();
            // The bold first element is the product name, with a line break added only when
            // description lines follow. A null SecondaryName gives an empty bold element.
            formattedText.Elements.Add(new FormattedTextElement(toolsSourceInfo.SecondaryName == null ? "" : toolsSourceInfo.SecondaryName + (hasDescription ? "\r\n" : string.Empty), FontWeight.Bold, 2));

            string descriptionLabel = "";

            if (hasDescription)
            {
                // Lines are joined with CRLF and each gets the bullet prefix. For example, two
                // lines become "● a\r\n● b".
                foreach (string text in description)
                {
                    if (descriptionLabel.Length > 0)
                    {
                        descriptionLabel += "\r\n";
                    }

                    descriptionLabel += bullet + text;
                }
            }

            formattedText.Elements.Add(descriptionLabel);

            return new OverlayImage()
            {
                Image = "/Icons/FromDesktop/details_white.png",
                Alignment = OverlayImageAlignment.BottomRight,
                Tooltip = formattedText
            };
        }
        #endregion

        /// <summary>
        /// Override this method to add a filters integration object
        /// </summary>
        /// <param name="toolAssembly">The assembly</param>
        /// <param name="treeNode">The tree node</param>
        /// <returns>The filters integration</returns>
        protected abstract FiltersIntegration CreateFiltersIntegration(IToolAssembly toolAssembly, T treeNode);

        /// <summary>
        /// Finds the navigation model of this view model
        /// </summary>
        /// <param name="toolAssembly">The assembly object</param>
        /// <param name="treeNode">The treenode object</param>
        /// <returns>The nav model</returns>
        protected virtual NavigationBarModel GenerateNavigation(IToolAssembly toolAssembly, T treeNode)
        {
            return _navigationBarModelProducer.GenerateNavigation(toolAssembly, treeNode);
        }

        /// <summary>
        /// Override this method to get the tech data for the children of this tree node
        /// </summary>
        /// <param name="toolAssembly">The assembly</param>
        /// <param name="treeNode">The tree node</param>
        /// <param name="filters">The filters for this tree node or grouping</param>
        /// <param name="dalViewModel">The tool item node view model to display</param>
        /// <returns>The children of this</returns>
        protected abstract IEnumerable<IToolsSourceInfo> GetTreeChildren(IToolAssembly toolAssembly, T treeNode, IGroupedFilters filters, ToolItemNodeViewModel dalViewModel);

        /// <summary>
        /// Override this method to get the filters for the tree node
        /// </summary>
        /// <param name="treeNode">The tree node</param>
        /// <returns>The filters belonging to this tree node</returns>
        protected abstract IGroupedFilters GetFilters(T treeNode);

        /// <summary>
        /// Gets the click action of this treenode
        /// </summary>
        /// <param name="currentNodeId">The current node id</param>
        /// <param name="toolsSourceInfo">The tree node</param>
        /// <returns>The click action</returns>
        protected virtual Action<SingleTreeItemModel> GetClickAction(long currentNodeId, IToolsSourceInfo toolsSourceInfo)
        {
            // Ids are captured when the row is built, but the assembly is resolved at click time,
            // so the history push goes to whatever assembly is current then.
            return (x) =>
            {
                var toolAssembly = this._workflowAggregator.ApplicationContext.GetCurrentAssembly();

                // The last selected child is remembered under the parent id, so the row can be
                // marked selected again when the user comes back. This is the same dictionary read
                // when the rows are built.
                if (this._workflowAggregator.PresentationController.__searchController._toolItemNodeViewModel != null)
                {
                    this._workflowAggregator.PresentationController.__searchController._toolItemNodeViewModel.SetLastSelectedNode(currentNodeId, toolsSourceInfo.NodeId);
                }

                toolAssembly.CurrentNavigationHistory.AddHistoryPage(toolsSourceInfo);
            };
        }
    }
}
