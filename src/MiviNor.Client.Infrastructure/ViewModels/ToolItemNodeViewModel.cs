/*
 * Backs a catalogue browse page that shows the child groups of the current assembly pointer,
 * either as a flat list or as a tree. On each page visit, Enter resets the per-page state.
 * UpdateData then runs FetchNodes, which loads either the child tool sources or the replacements
 * and, on the dispatcher, either moves straight to another page or builds the node view models and
 * restores the last selection. Brand switching is turned off while data loads and set again by
 * UpdateBrandSwitch afterwards. The grouped filters stored by FetchNodes are read later by the
 * ranking check and are cleared on each Enter.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.ProductTree;
using MiviNor.Interface.Provider;

#endregion

namespace MiviNor.Client.Infrastructure.ViewModels
{
	public class ToolItemNodeViewModel : SelectableNodesViewModel, IUISerializer, ISupportsDataUpdate, IRequiresSidePanel, ISearchListViewModel, IMultiBrandEnabledViewModel, ICustomMultiBrandEnabledViewModel
	{
		#region Fields

		private ObservableCollection<ToolItemGroupViewModel> _nodes;

		/// <summary>
		/// Set to the pointer's node id when Enter sees a root page, or by FetchNodes to the unit
		/// branch it moves to; Enter compares it with ParentToSelectedNodeDictionary keys before
		/// tracking a page view.
		/// </summary>
		public long _observableTreeRootNodeId;

		/// <summary>
		/// Taken from the pointer in Enter; when true it keeps brand switching off in both Enter
		/// and UpdateBrandSwitch.
		/// </summary>
		private bool _hasSideAssociated;

		/// <summary>
		/// Set true when FetchNodes replaces the current page with its only terminal child, and
		/// false when it builds nodes; UpdateBrandSwitch reads it to decide whether brands may be
		/// switched.
		/// </summary>
		private bool _shouldFastForward;

		private bool _rankViewOptionVisibility;

		/// <summary>
		/// Holds the GetToolItems result from the last FetchNodes call. Enter sets it to null, and
		/// it is not set again when the pointer is a replacement item.
		/// </summary>
		public IToolsSourceInfoAndGroupedFilters _toolItemsAndGroupedFilters;

		private ICommand _rankResultCommand;

		private ICommand _switchToCommand;

		private FindView _viewType;

		#endregion

		#region Constructors

		public ToolItemNodeViewModel(IContext context)
			: base(context)
		{
			_viewType = FindView.List;
		}

		#endregion

		#region Properties

		public bool RankViewOptionVisibility
		{
			get
			{
				return _rankViewOptionVisibility;
			}

			set
			{
				SetProperty(ref _rankViewOptionVisibility, value, () => RankViewOptionVisibility);
			}
		}

		private bool _isHierarchicalView;
		/// <summary>
		/// Setting this to false also clears HierarchicalNodes, so CanShowSidePanel no longer sees
		/// a tree; Enter does this on every page visit.
		/// </summary>
		public bool IsHierarchicalView
		{
			get { return _isHierarchicalView; }
			set
			{
				if (SetProperty(ref _isHierarchicalView, value, () => IsHierarchicalView))
				{
					if (!value)
					{
						HierarchicalNodes = null;
					}
				}
			}
		}

		/// <summary>
		/// Computed on each read, so FetchNodes and Enter raise its change event by name; shown
		/// only when the brand allows unit toggling and the pointer's tree has no associated side.
		/// </summary>
		public bool SwitchToVisibility
		{
			get
			{
				var asm = GetCurrentAssembly();
				var srcInfo = asm.Pointer as IToolsSourceInfo;
				var tree = srcInfo as IItemsSourceInfo;
				bool hasSideAssociated = tree != null && tree.HasSideAssociated;
				return
				ClientBranding.Instance.SelectedBrand.AllowUnitToggle &&
				!hasSideAssociated;
			}
		}

		/// <summary>
		/// Names the unit the user would switch to, the opposite of the base unit: Inch gives
		/// "Metric", Metric gives "Inch", and any other value gives the NotSet name.
		/// </summary>
		public string SwitchToName
		{
			get
			{
				Units userBaseUnit = GetUser().Preferences.BaseUnit;
				switch (userBaseUnit)
				{
					case Units.Inch:
						return Units.Metric.ToString();
					case Units.Metric:
						return Units.Inch.ToString();
					default:
						return Units.NotSet.ToString();
				}
			}
		}

		/// <summary>
		/// Unlike SwitchToName, the icon matches the user's current base unit, in the Talrodex set
		/// for that brand and the Jaltalin set for any other brand.
		/// </summary>
		public BitmapImage SwitchToImageSource
		{
			get
			{
				if (!ClientBranding.Instance.SelectedBrand.AllowUnitToggle)
				{
					return null;
				}

				Units userBaseUnit = GetUser().Preferences.BaseUnit;
				switch (userBaseUnit)
				{
					case Units.Metric:
						return ClientBranding.Instance.SelectedBrand.Brand == Brand.Talrodex
							? StaticImageResource.TalrodexMetricIcon
							: StaticImageResource.JaltalinMetricIcon;
					case Units.Inch:
						return ClientBranding.Instance.SelectedBrand.Brand == Brand.Talrodex
							? StaticImageResource.TalrodexInchIcon
							: StaticImageResource.JaltalinInchIcon;
					default:
						return null;
				}
			}
		}

		public FindView ViewType
		{
			get
			{
				return _viewType;
			}

			set
			{
				// Only a real change to RankView starts the ranking check; if that check fails it
				// sets ViewType back to List, which changes the value but starts nothing.
				if (SetProperty(ref _viewType, value, () => ViewType) && value == FindView.RankView)
				{
					StartRankingProperties(null);
				}
			}
		}

		#region IRequiresSidePanel Members

		/// <summary>
		/// A displayed tree hides the side panel even when filters could be edited; otherwise the
		/// panel shows only if the pointer is a tools source that allows filter editing.
		/// </summary>
		public bool CanShowSidePanel
		{
			get
			{
				if (GetCurrentAssembly() != null)
				{
					var srcInfo = GetCurrentAssembly().Pointer as IToolsSourceInfo;

					if (HierarchicalNodes != null && HierarchicalNodes.Any())
						return false;

					if (srcInfo != null && srcInfo.CanEditFilters)
						return true;
				}

				return false;
			}
		}

		private ObservableCollection<SidePanelTabViewModel> _tabsCollection;

		/// <summary>
		/// Built on first read with one filter tab that starts selected, then kept;
		/// RefreshPanelData and Initialize do nothing until this has happened.
		/// </summary>
		public ObservableCollection<SidePanelTabViewModel> TabsCollection
		{
			get
			{
				if (_tabsCollection == null)
				{
					var filterTab = Get<IActivity>().SearchActions.GetFilterSelectionViewModel();
					filterTab.IsSelected = true;
					_tabsCollection = new ObservableCollection<SidePanelTabViewModel> { filterTab };
				}
				return _tabsCollection;
			}
		}

		#endregion

		public ObservableCollection<ToolItemGroupViewModel> Nodes
		{
			get
			{
				return _nodes;
			}
			set
			{
				// The change event is raised on every assignment, even when the same collection is
				// set again.
				_nodes = value;
				RaisePropertyChanged(() => Nodes);
			}
		}

		private ObservableCollection<ToolItemHierarchicalGroupViewModel> _hierarchicalNodes;
		public ObservableCollection<ToolItemHierarchicalGroupViewModel> HierarchicalNodes
		{
			get
			{
				return _hierarchicalNodes;
			}
			private set
			{
				SetProperty(ref _hierarchicalNodes, value, () => HierarchicalNodes);
			}
		}

		public ICommand RankResultCommand
		{
			get
			{
				return _rankResultCommand ?? (_rankResultCommand = new SimpleCommand(StartRankingProperties));
			}
		}

		public ICommand SwitchToCommand
		{
			get
			{
				return _switchToCommand ?? (_switchToCommand = new SimpleCommand(SwitchToCatalogBranch));
			}
		}

		public IToolsSourceInfoAndGroupedFilters ToolsSourceInfoAndGroupedFilters
		{
			get { return _toolItemsAndGroupedFilters; }
		}

		private ToolItemGroupViewModel _selectedNode;
		public ToolItemGroupViewModel SelectedNode
		{
			get
			{
				return _selectedNode;
			}
			set
			{
				SetProperty(ref _selectedNode, value, () => SelectedNode);
			}
		}

		#endregion

		#region Public methods

		#region ISupportsDataUpdate Members

		public XElement GetXml()
		{
			return null;
		}

		/// <summary>
		/// Returns true when FetchNodes gives back no view model. A missing session, an obsolete
		/// tool with no replacements or a null result therefore count as success, while an empty
		/// result gives a no-results message and a false return.
		/// </summary>
		public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
		{
			var activity = Get<IActivity>();

			// Brand switching stays off while nodes load; UpdateBrandSwitch sets it again once
			// loading is done, whatever FetchNodes returned.
			activity.ApplicationActions.CanSwitchBrand = false;
			messageViewModel = null;

			object exceptionMessageViewModel = FetchNodes(cancellationTokenSource);

			if (exceptionMessageViewModel != null)
			{
				messageViewModel = exceptionMessageViewModel;
			}

			UpdateBrandSwitch();

			return exceptionMessageViewModel == null;
		}

		public bool SupportsOwnBusyIndicator
		{
			get { return false; }
		}

		#endregion

		#region IRequiresSidePanel Members

		/// <summary>
		/// The path is chosen in order: a related-items pointer picks related items by brand;
		/// otherwise a free-form group in FreeForm mode picks a free-form item; otherwise the
		/// user-account manufacturer options open.
		/// </summary>
		public void ShowManufacturerOptions()
		{
			var asm = GetCurrentAssembly();

			var brandTree = asm.Pointer as IRelatedItemsSourceInfo;
			var freeFormRelatedItemsGroup = asm.LastSelectedRelatedItemsGroup as IFreeFormRelatedItemsGroup;
			var activity = Get<IActivity>();

			if (brandTree != null)
			{
				activity.AssemblyActions.StartPickingRelatedItemsByBrand(brandTree.RelatedItemsGroupInfo,
					ClientBranding.Instance.SelectedBrand.Brand);
			}
			else if (freeFormRelatedItemsGroup != null && asm.ToolItemConnectionMode == ToolItemConnectionMode.FreeForm)
			{
				activity.AssemblyActions.StartPickingFreeFormItemByBrand(freeFormRelatedItemsGroup,
					ClientBranding.Instance.SelectedBrand.Brand);
			}
			else
			{
				activity.UserAccountActions.ShowManufacturerOptions(false);
			}
		}

		public void RefreshPanelData()
		{
			if (_tabsCollection != null && _tabsCollection.AnyOpt())
			{
				_tabsCollection[0].RefreshData();
			}
		}

		public void Initialize()
		{
			if (_tabsCollection != null && _tabsCollection.AnyOpt())
			{
				_tabsCollection[0].IsSelected = true;
			}
		}

		#endregion

		#endregion

		#region Private methods

		/// <summary>
		/// A mandatory property counts as supplied only if a flat filter with that id is selected
		/// and has current value information. For example, with mandatory ids 7 and 9 and only
		/// filter 7 set, id 9 is left; the warning lists the names of the filters with id 9, the
		/// view goes back to List and ranking does not start. The grouped filters from FetchNodes
		/// must be present whenever mandatory filters exist.
		/// </summary>
		private void StartRankingProperties(object obj)
		{
			var asm = GetCurrentAssembly();
			var itemsSource = asm.Pointer as IItemsSourceInfo;
			bool canRank = true;
			if (itemsSource.MandatoryFiltersToSupportRanking.AnyOpt())
			{
				var propertyIds =
					itemsSource.MandatoryFiltersToSupportRanking.Where(
						p =>
						!_toolItemsAndGroupedFilters.GroupedFilters.FlatFilters.AnyOpt(
							r =>
							r.FilterPropertyId == p && r.IsSelected && r.CurrentValueInformation != null)).Select(p => p).ToList();
				if (propertyIds.Any())
				{
					canRank = false;
					ViewType = FindView.List;
					NotificationWindowViewModel.ShowModal(
						Resource.Warning,
						Resource.SmartSearchMandatoryFilterWarning + "\n-" +
						string.Join("\n-",
									_toolItemsAndGroupedFilters.GroupedFilters.FlatFilters.Where(p => propertyIds.Contains(p.FilterPropertyId)).Select(p => p.Name)), false);
				}

			}

			if (canRank)
			{
				var rankingPropertiesSourceInfo = new RankingPropertiesSourceInfo(itemsSource, _toolItemsAndGroupedFilters);
				asm.StartRankingPrerequisites(rankingPropertiesSourceInfo);
			}
		}

		/// <summary>
		/// An MC private-label app that is picking related items on a related-items pointer, with a
		/// brand that allows switching in related mode, always allows brand switching. In every
		/// other case switching is allowed only with no associated side and no fast-forward.
		/// </summary>
		private void UpdateBrandSwitch()
		{
			var activity = Get<IActivity>();
			var asm = GetCurrentAssembly();
			var brandTree = asm.Pointer as IRelatedItemsSourceInfo;

			if (GetApplicationConfiguration().AppIdentity.PrivateLabel.IsMcApp() &&
				brandTree != null && asm.IsInRelatedItemSelectionMode &&
				ClientBranding.Instance.SelectedBrand.CanSwitchBrandInRelatedMode)
			{
				activity.ApplicationActions.CanSwitchBrand = true;
				return;
			}

			activity.ApplicationActions.CanSwitchBrand =
				!_hasSideAssociated && !_shouldFastForward;
		}

		/// <summary>
		/// Looks up the tree node whose unique name matches the current unit, with "FreeForm" added
		/// in free-form mode; for example, Inch in free-form mode looks up "InchFreeForm". Only
		/// when that node exists are the opposite unit saved and a new build started from it.
		/// </summary>
		private void SwitchToCatalogBranch(object obj)
		{
			if (!ClientBranding.Instance.SelectedBrand.AllowUnitToggle)
			{
				return;
			}

			var asm = GetCurrentAssembly();
			if (asm != null)
			{
				var currUnit = GetUser().Preferences.BaseUnit;
				string unitName = currUnit.Equals(Units.Metric) ? "Metric" : "Inch";
				var toolItemsProvider = GetProvider<IToolItemsProvider>(Brand.Undefined);

				var freeFormRelatedItemsGroup = asm.LastSelectedRelatedItemsGroup as IFreeFormRelatedItemsGroup;

				if (freeFormRelatedItemsGroup != null && asm.ToolItemConnectionMode == ToolItemConnectionMode.FreeForm)
				{
					unitName += "FreeForm";
				}

				var treeNodeId =
					toolItemsProvider.FindTreeNodeIdByUniqueName(
						new ItemsSourceInfo(ClientBranding.Instance.SelectedBrand.Brand, unitName));
				if (treeNodeId.HasValue)
				{
					// Clears the old last-selected mark and the selection before leaving this
					// page.
					var prevFirst = Nodes != null ? Nodes.FirstOrDefault(x => x.IsLastSelected) : null;
					if (prevFirst != null)
					{
						SelectedNode = null;
						prevFirst.IsLastSelected = false;
					}

					// Metric maps to Inch, and every other value, including NotSet, maps to
					// Metric.
					Units newUnits = currUnit.Equals(Units.Metric) ? Units.Inch : Units.Metric;
					DataHelpers.SaveUnit(newUnits);
					asm.StartBuildingNewFromNode(treeNodeId.Value, ClientBranding.Instance.SelectedBrand.Brand);
				}
			}
		}

		/// <summary>
		/// Returns null on success and on the early exits, a no-results view model for an empty
		/// result, and an ExceptionMessageViewModel after recording any exception. All view-model
		/// and navigation changes happen inside the dispatcher call.
		/// </summary>
		private object FetchNodes(CancellationTokenSource tokenSource)
		{
			object exceptionMessageViewModel;

			try
			{
				if (GetSession() == null)
				{
					return null;
				}

				var assembly = GetCurrentAssembly();
				var replacementItem = assembly.Pointer as IReplacementItemSourceInfo;
				IToolsSourceInfo toolsSourceInfo = assembly.Pointer as IToolsSourceInfo;
				IItemsSourceInfo itemsSourceInfo = toolsSourceInfo as IItemsSourceInfo;
				IEnumerable<IToolsSourceInfo> toolsSourceInfos = null;
				Units currUnit = GetUser().Preferences.BaseUnit;
				string destinationUnitName = currUnit.Equals(Units.Metric) ? "Metric" : "Inch";

				if (replacementItem != null)
				{
					bool obsolete, hasReplacements;
					toolsSourceInfos = GetProvider<IToolsTreeDataProvider>(Brand.Undefined).FindToolReplacements(replacementItem, out obsolete, out hasReplacements);
					// The warning appears only when the tool is neither obsolete nor has
					// replacements; the pointer is then set back to the assembly itself and
					// nothing is shown.
					if (!obsolete && !hasReplacements)
					{
						GetDispatcherContext().Invoke(
							delegate
							{
								MessageHelper.ShowWarning(Resource.ObsoleteToolNoReplacement, Resource.Warning);
							});
						assembly.SetPointerToSelf();
						return null;
					}
				}
				else
				{
					// The name for unknown groups depends on whether the source is tied to the
					// machine side, and is null when the pointer is not an items source.
					var apiToolTree = GetProvider<IToolItemsProvider>(Brand.Undefined).
						GetToolItems(toolsSourceInfo as ITreeItemsNodeSourceInfo,
						itemsSourceInfo == null
							? null
							: (itemsSourceInfo.IsMachineSideRelated
							? Resource.UnknownMachineGroup
							: Resource.UnknownWorkpieceGroup), GetSession());

					toolsSourceInfos = apiToolTree.ToolsSourceInfos;
					_toolItemsAndGroupedFilters = apiToolTree;
					var extendedToolsSourceInfo = itemsSourceInfo as IItemsSourceInfo;
					if (extendedToolsSourceInfo != null)
					{
						RankViewOptionVisibility = extendedToolsSourceInfo.IsRankingSupported;

						// Resets the view to List on every fetch; since only RankView starts
						// ranking, this does not rerun the check.
						ViewType = FindView.List;

						if (RankViewOptionVisibility && assembly.IsPointerNewPage)
						{
							AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.SmartSearch, AnalyticsActivityName.SmartSearchAvailable, toolsSourceInfo.NameEnglish);
						}

						RaisePropertyChanged("SwitchToVisibility");
					}

					// A related-items pointer takes the returned filter groups as its filter list,
					// but only when there are some, and the search filters are then refreshed.
					if (toolsSourceInfo is IRelatedItemsSourceInfo && apiToolTree.GroupedFilters.Any())
					{
						toolsSourceInfo.FilterList = apiToolTree.GroupedFilters;
						var activity = Get<IActivity>();
						activity.SearchActions.UpdateFilters();
					}
				}
				if (toolsSourceInfos == null)
				{
					return null;
				}

				var toolsSourceInfoList = toolsSourceInfos.ToList();
				if (!toolsSourceInfoList.Any())
				{
					return DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel();
				}

				// Worked out before the dispatcher call: this needs a related-items pointer with
				// the fast-forward flag set and a last terminal node id that is among the results.
				bool shouldFastForwardToTerminalNode = toolsSourceInfo is IRelatedItemsSourceInfo
				&& assembly.ShouldFastForwardToTerminalNode && assembly.LastTerminalNodeId.HasValue
				 && toolsSourceInfoList.Any(p => p.NodeId == assembly.LastTerminalNodeId.Value);

				IDispatcherContext contextDispatcher = Get<IDispatcherContext>();
				if (contextDispatcher != null)
				{
					contextDispatcher.Invoke(
						delegate
						{
							// Fast-forward is considered only for a single terminal child; if the
							// pointer is not a tools source, that child stands in for it so the
							// selection can be restored later.
							bool shouldFastForward = false;
							if (toolsSourceInfoList.Count() == 1 && toolsSourceInfoList.First().IsTerminalNode)
							{
								if (toolsSourceInfo == null)
								{
									toolsSourceInfo = toolsSourceInfoList.First();
								}

								shouldFastForward = FastForwardRequired(toolsSourceInfoList);
							}

							// When the results include unit branches, the page moves to one of
							// them instead of listing nodes: a Metric user goes to the "Inch" node
							// and any other user to the "Metric" node.
							if (ClientBranding.Instance.SelectedBrand.AllowUnitToggle &&
								toolsSourceInfoList.Any(
									t => t.Name != null && (t.Name.Equals("Inch") || t.Name.Equals("Metric"))))
							{
								var userUnit = GetUser().Preferences.BaseUnit;
								var prevFirst = userUnit == Units.Metric
													? toolsSourceInfoList.First(t => t.Name.Equals("Inch"))
													: toolsSourceInfoList.First(t => t.Name.Equals("Metric"));
								_observableTreeRootNodeId = prevFirst.NodeId;
								assembly.CurrentNavigationHistory.AddHistoryPage(prevFirst, false);
							}
							else if (shouldFastForward)
							{
								_shouldFastForward = true;
								// Without a job, or with a missing or cancelled token, the page is
								// not replaced, but the flag stays set.
								if (GetCurrentJob() != null && tokenSource != null && !tokenSource.IsCancellationRequested)
								{
									//here we replace the history page because we don't want to have a back button to the current Find page which will be skipped anyway because of the auto fast forward to the next page
									assembly.CurrentNavigationHistory.ReplaceCurrentPage(toolsSourceInfoList.First());
								}
							}
							else if (shouldFastForwardToTerminalNode)
							{
								// Both flags are cleared even if the token is cancelled, so the
								// jump is tried only once.
								assembly.ShouldFastForwardToTerminalNode = false;
								assembly.ShouldFastForwardToSelectedRelatedItem = false;
								if (tokenSource != null && !tokenSource.IsCancellationRequested)
								{
									//fast forward to last 
									var lastBranch = toolsSourceInfoList.FirstOrDefault(p => p.NodeId == assembly.LastTerminalNodeId.Value) ??
													 toolsSourceInfoList.First();

									assembly.CurrentNavigationHistory.AddHistoryPage(lastBranch, false);
								}
							}
							else if (toolsSourceInfo is IRelatedItemsSourceInfo && assembly.IsInEditMode &&
							 assembly.ShouldFastForwardToSelectedRelatedItem && assembly.LastEditedToolItem != null &&
							 assembly.LastEditedToolItem.Info.ToolStatus == ToolStatus.Active)
							{
								// Goes to the branch that contains the last edited active item, or
								// to the first branch if none does, and preselects that item in
								// the search results.
								assembly.ShouldFastForwardToSelectedRelatedItem = false;
								if (tokenSource != null && !tokenSource.IsCancellationRequested)
								{
									//fast forward to last 
									var lastBranch = toolsSourceInfoList.FirstOrDefault(p => p.ToolItemsList.AnyOpt(r => r.ObjectId == assembly.LastEditedToolItem.Info.ObjectId)) ??
													 toolsSourceInfoList.First();


									assembly.SelectedSearchResultId = assembly.LastEditedToolItem.Info.ObjectId;
									assembly.CurrentNavigationHistory.AddHistoryPage(lastBranch, false);
								}
							}
							else
							{
								_shouldFastForward = false;
								if (tokenSource != null && !tokenSource.IsCancellationRequested)
								{
									// The tree is preferred; the flat list is built only when the
									// tree is empty.
									HierarchicalNodes = new ObservableCollection<ToolItemHierarchicalGroupViewModel>(toolsSourceInfoList.CreateToolItemHierarchicalGroupViewModels(this, SetLastSelectedNode));

									if (HierarchicalNodes != null && HierarchicalNodes.Any())
									{
										IsHierarchicalView = true;
										Get<IActivity>().ApplicationActions.RefreshSidePanelVisibility();
									}
									else
									{
										Nodes = new ObservableCollection<ToolItemGroupViewModel>(toolsSourceInfoList.CreateToolItemGroupViewModels(this, SetLastSelectedNode));

										if (ClientBranding.Instance.SelectedBrand.AllowUnitToggle)
										{
											// destinationUnitName holds the current unit, so a
											// Metric user loses the nodes whose SecondaryName is
											// "Metric", while nodes with no secondary name stay.
											Nodes = new ObservableCollection<ToolItemGroupViewModel>(Nodes.Where(n => (n.SecondaryName == null || n.SecondaryName != destinationUnitName)).ToList());
										}
									}

									try
									{
										// ParentToSelectedNodeDictionary maps this page's node id
										// to the child node to highlight; a failure while
										// restoring is caught here, so the page still shows, just
										// without a selection.
										if (toolsSourceInfo != null && ParentToSelectedNodeDictionary.ContainsKey(toolsSourceInfo.NodeId))
										{
											ToolItemGroupViewModel lastSelectedNode;

											if (IsHierarchicalView)
											{
												List<ToolItemGroupViewModel> flatList = new List<ToolItemGroupViewModel>();
												GetFlatternsNodes(HierarchicalNodes.ToList(), flatList);
												lastSelectedNode = flatList.FirstOrDefault(x => x.ToolsSourceInfo.NodeId == ParentToSelectedNodeDictionary[toolsSourceInfo.NodeId]);
											}
											else
											{
												lastSelectedNode = Nodes.FirstOrDefault(x => x.ToolsSourceInfo.NodeId == ParentToSelectedNodeDictionary[toolsSourceInfo.NodeId]);
											}

											if (lastSelectedNode != null)
											{
												SelectedNode = lastSelectedNode;
												lastSelectedNode.IsLastSelected = true;
											}
										}
									}
									catch (System.Exception)
									{

									}
								}
							}
						});
				}

				exceptionMessageViewModel = null;
			}
			catch (System.Exception ex)
			{
				ExceptionsCollector.Add(ex);
				exceptionMessageViewModel = new ExceptionMessageViewModel();
			}

			return exceptionMessageViewModel;
		}

		/// <summary>
		/// Adds nodes depth-first, each parent before its children, so the selection lookup
		/// searches every level of the tree.
		/// </summary>
		private void GetFlatternsNodes(List<ToolItemHierarchicalGroupViewModel> hierarchicalNodes, List<ToolItemGroupViewModel> flatList)
		{
			if (hierarchicalNodes == null || !hierarchicalNodes.Any())
			{
				return;
			}

			foreach (ToolItemHierarchicalGroupViewModel item in hierarchicalNodes)
			{
				flatList.Add(item);
				GetFlatternsNodes(item.ChildNodes, flatList);
			}
		}

		/// <summary>
		/// Needs a non-empty list. It returns true only when the brand skips single-child nodes and
		/// the first item has exactly one child, or has more than one child and is a
		/// TreeItemsLeafSourceInfo; for example, zero children gives false.
		/// </summary>
		public static bool FastForwardRequired(List<IToolsSourceInfo> toolsSourceInfoList)
		{
			var hasSkipIntermediateNodeProperty = ClientBranding.Instance.SelectedBrand.SkipIntermediateNodeIfTheOnlyChild;
			if (!hasSkipIntermediateNodeProperty)
			{
				return false;
			}

			if (toolsSourceInfoList.First().ChildCount == 1)
			{
				return true;
			}

			if (toolsSourceInfoList.First().ChildCount > 1 && toolsSourceInfoList.First() is TreeItemsLeafSourceInfo)
			{
				return true;
			}

			return false;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Resets the per-page state before UpdateData runs. A page view is tracked only on a new
		/// page whose node is the one remembered under the observed root.
		/// </summary>
		public override void Enter(object obj)
		{
			var activity = Get<IActivity>();
			//reset variables that might have been changed in previous pages
			IsHierarchicalView = false;

			var asm = GetCurrentAssembly();
			var toolsSourceInfo = asm.Pointer as IToolsSourceInfo;
			var tree = toolsSourceInfo as IItemsSourceInfo;
			if (toolsSourceInfo != null)
			{
				if (toolsSourceInfo.IsRootPage)
				{
					_observableTreeRootNodeId = toolsSourceInfo.NodeId;
				}

				if (ParentToSelectedNodeDictionary.AnyOpt(p => p.Value == toolsSourceInfo.NodeId && p.Key == _observableTreeRootNodeId) && asm.IsPointerNewPage)
				{
					AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.View, AnalyticsActivityGroup.Browse + " - " + toolsSourceInfo.NameEnglish);
				}
			}

			_hasSideAssociated = tree != null && tree.HasSideAssociated;
			RankViewOptionVisibility = false;
			_toolItemsAndGroupedFilters = null;
			activity.ApplicationActions.CanSwitchBrand = !_hasSideAssociated;
			// The wait text depends on whether any filters are active.
			WaitMessage = FilterSelectionViewModel.AreThereAnyActiveFilters ? Resource.FilteringCatalog : Resource.OpeningCatalogue;

			RaisePropertyChanged("SwitchToVisibility");
		}

		public override void Leave()
		{
			// Leaving the page always turns brand switching off; Enter or UpdateData turn it back
			// on.
			var activity = Get<IActivity>();
			activity.ApplicationActions.CanSwitchBrand = false;
		}

		#endregion
	}
}
