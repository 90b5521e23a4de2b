/*
 * Builds the breadcrumb bar model for whatever a navigation pointer is currently showing, and
 * keeps that pointer's page history in step with it. GenerateNavigation first records the page in
 * history through AddCurrentPageToToolAssembly. It then chooses which history to display, using a
 * job's owning collection history when it has one. Next it picks a default click action from the
 * page's type and fills one crumb per visible page through UpdateModelFromHistoryItems. Back and
 * forward handlers depend on the header view model resolved once in the constructor, whose
 * ActiveNavigationHistory is assigned before those handlers are decided.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.View;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.NcMachine;
using MiviNor.Data.DataHistory;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class NavigationBarModelProducer2 : INavigationBarModelProducer2
    {
        protected readonly IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Resolved once from the container and shared by every call; it holds the active history
        /// and answers whether breadcrumb back and forward are possible.
        /// </summary>
        private ActivityHeaderViewModel _headerViewModel;

        public NavigationBarModelProducer2(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
            _headerViewModel = _workflowAggregator.Container.Resolve<ActivityHeaderViewModel>();
        }

        public NavigationBarModel GenerateNavigation(INavigationPointer navigationPointer)
        {
            // An empty visible history yields null instead of a model, so callers must handle a
            // missing bar.
            if (!navigationPointer.CurrentNavigationHistory.VisiblePages.Any())
                return null;

            // The last visible page is treated as the current one, e.g. visible pages [root, A, B]
            // build the bar for B.
            var currentPage = navigationPointer.CurrentNavigationHistory.VisiblePages.Last();
            return GenerateNavigation(navigationPointer, currentPage);
        }

        public NavigationBarModel GenerateNavigation(INavigationPointer navigationPointer, IHistoryPage currentHistoryPage)
        {
            // Runs before the history is read below, so the page being shown is already in it
            // (appended or replacing the cursor) when the crumbs are built.
            AddCurrentPageToToolAssembly(navigationPointer, currentHistoryPage);

            var featureLeafNode = currentHistoryPage as IFeatureItemsLeafSourceInfo;
            var replacementLeafNode = currentHistoryPage as IReplacementItemSourceInfo;
            
            IHistory<IHistoryPage> navigationHistory = navigationPointer.CurrentNavigationHistory;
            // A job can veto the update entirely with a null result. When its owner has a job
            // collection pointer, the crumbs come from that collection's history instead of the
            // job's own; any null link in that chain keeps the pointer's history.
            if (navigationPointer is IJob)
            {
                var job = (IJob)navigationPointer;
                if (!job.UpdateHistoryNavigation)
                    return null;

                if (job.Info != null && job.Info.Owner != null && job.Info.Owner.JobCollectionPointer != null)
                    navigationHistory = job.Info.Owner.JobCollectionPointer.CurrentNavigationHistory;
            }

            NavigationBarModel result;
            // Branches are tested in order and the first match wins, so a page matching several
            // checks takes the earliest one; the chosen action becomes the model's default click
            // handler.
            if (currentHistoryPage is FeatureItemsRootNodeSourceInfo)
            {
                result = new NavigationBarModel(() =>
                {
                    _workflowAggregator.ShowToolAdvisorRoot();
                });
            }
            else if (featureLeafNode != null)
            {
                result = new NavigationBarModel(() => _workflowAggregator.ShowFeaturePage(featureLeafNode));
            }
            else if (currentHistoryPage is ItemsSourceInfo && navigationPointer is IToolAssembly)
            {
                result = new NavigationBarModel(() => _workflowAggregator.ShowRelatedTree((IToolAssembly)navigationPointer, (ItemsSourceInfo)currentHistoryPage));
            }
            else if (currentHistoryPage is TreeItemsNodeSourceInfo)
            {
                result = new NavigationBarModel(() => _workflowAggregator.ShowTree((TreeItemsNodeSourceInfo)currentHistoryPage, false));
            }
            else if (replacementLeafNode != null && navigationPointer is IToolAssembly)
            {
                result = new NavigationBarModel(() => _workflowAggregator.ShowReplacementTree((IToolAssembly)navigationPointer, replacementLeafNode));
            }
            else if (navigationPointer is IIndustrySolutionHandle)
            {
                // For industry solution handles the action re-adds the current page to the
                // selected history rather than opening a screen.
                result = new NavigationBarModel(() => navigationHistory.AddHistoryPage(currentHistoryPage));
            }
            else if (currentHistoryPage is IJob)
            {
                result = new NavigationBarModel(() => _workflowAggregator.ShowJobEditScreen((IJob)currentHistoryPage, EditJobSubviewType.JobInformation));
            }
            else if (currentHistoryPage is IAssemblyCollection || currentHistoryPage is DummyHistoryPage || currentHistoryPage is IFeatureCollection || currentHistoryPage is OrderCollection || 
                currentHistoryPage is IQuickSearchSourceInfo || currentHistoryPage is IMachiningFeatureSequence || currentHistoryPage is IMachiningFeatureStrategy || 
                currentHistoryPage is IMachiningSequenceGroup || currentHistoryPage is INcMachineCollection || currentHistoryPage is IFeatureItemsNodeSourceInfo || 
                currentHistoryPage is IToolAssembly || currentHistoryPage is INcMachineExt)
            {
                // This branch, the next one and the final else all install the same
                // retry-active-view action.
                result = new NavigationBarModel(() => _workflowAggregator.PresentationController.RetryActiveViewModel());
            }
            else if (currentHistoryPage is TreeItemsLeafSourceInfo  || currentHistoryPage is TreeItemsLeafSourceInfo)
            {
                result = new NavigationBarModel(() =>  _workflowAggregator.PresentationController.RetryActiveViewModel());
            }
            else
            {   
                result = new NavigationBarModel(() => _workflowAggregator.PresentationController.RetryActiveViewModel());
            }
			// Only these pointer kinds publish their history to the header view model and get
			// back/forward handlers; for other pointers back and forward are left unset by
			// UpdateModelFromHistoryItems.
			bool useDalNavigation = (navigationPointer is IIndustrySolutionHandle || navigationPointer is IJob || navigationPointer is IToolAssembly || navigationPointer is INcMachineCollection);
			if (useDalNavigation)
			{
				_headerViewModel.ActiveNavigationHistory = navigationHistory;
			}
			//Add all items to the navigation bar
			UpdateModelFromHistoryItems(result, navigationHistory, useDalNavigation);

            // Remove the OnClick() for the last item in ToolAssemblies, so if we click on this item nothing will happen.
            var toolAssembly = navigationPointer as IToolAssembly;
            // Clicking the final crumb of a tool assembly does nothing, because its handler is
            // cleared after all crumbs have been added.
            if (result.Items.Count > 0 && toolAssembly != null)
            {
                result.Items[result.Items.Count - 1].OnClick = null;
            }

            return result;
        }

		/// <summary>
		/// Relies on the default of true for back/forward wiring, so the outcome depends on the
		/// header view model's current state rather than on a pointer type.
		/// </summary>
		public NavigationBarModel CreateNavigationBarModelFromDal(IHistory<IHistoryPage> navigationHistory)
		{
			var result = new NavigationBarModel(() => _workflowAggregator.PresentationController.RetryActiveViewModel());
			UpdateModelFromHistoryItems(result, navigationHistory);
			return result;
		}

		/// <summary>
		/// Appends one crumb per visible page in history order, and each crumb seeks the history to
		/// its own page. Replacement pages show a fixed localized label, others a shortened page
		/// name, and root pages are flagged as selected.
		/// </summary>
		private void UpdateModelFromHistoryItems(NavigationBarModel model, IHistory<IHistoryPage> navigationHistory, bool useDalNavigation = true)
		{
			var visibleItems = navigationHistory.VisiblePages;
			model.Items.AddRange(visibleItems.Select(x => new NavigationBarItem()
			{
				Text = (x is IReplacementItemSourceInfo) ? Resource.ReplacementBreadcrumb : NavigationBarModelProducer.CutNavigationName(x.ToString()),
				ShouldBeSelected = x.IsRootPage,
				OnClick = () => TaskHelper.StartNewLongRunning(() =>
				{
					// Each crumb seeks back to its own page in a long-running task, and
					// failures are not rethrown.
					navigationHistory.SeekToPage(x);
				})
			}));
			//Add back/forward logic to the navigation bar
			if (useDalNavigation)
			{
				// Back runs on a long-running task, while forward below runs on the calling
				// thread; a false answer sets the handler to null so no earlier handler stays on
				// the model.
				if (_headerViewModel.CanBreadcrumbGoBack())
				{
					model.BackPressed = () => TaskHelper.StartNewLongRunning(() => navigationHistory.SeekToPreviousPage());
				}
				else
				{
					model.BackPressed = null;
				}
				if (_headerViewModel.CanBreadcrumbGoForward())
				{
					// Clears forward actions through the static member on NavigationBarModel
					// before this model's forward handler is set.
					NavigationBarModel.ClearForwardActions();
					model.ForwardPressed = () => navigationHistory.SeekToNextPage();
				}
				else
				{
					model.ForwardPressed = null;
				}
			}
		}

        /// <summary>
        /// Adds current history page to the navigation history of the tool assembly
        /// </summary>
        public void AddCurrentPageToToolAssembly(INavigationPointer navigationPointer, IHistoryPage node)
        {
            // Reference comparison: if the page already is the cursor nothing is added, so
            // repeated calls for the same page leave history unchanged.
            if (node == navigationPointer.CurrentNavigationHistory.Cursor)
                return;

            var currentNodeSourceInfo = node as ISourceInfo;
            var ptrNodeSourceInfo = navigationPointer.CurrentNavigationHistory.Cursor as ISourceInfo;
            var ptrReplacementNodeSourceInfo = navigationPointer.CurrentNavigationHistory.Cursor as IReplacementItemSourceInfo;
            var itemsNodeSourceInfo = currentNodeSourceInfo as IToolsSourceInfo;
            var featureSourceInfo = currentNodeSourceInfo as IFeatureSourceInfo;
            // Pages that are not source infos skip all of this and are simply appended at the end.
            if (currentNodeSourceInfo != null)
            {
                // When the cursor is a replacement page, the new source info is always appended.
                if (ptrReplacementNodeSourceInfo != null)
                {
                    navigationPointer.CurrentNavigationHistory.AddHistoryPage(currentNodeSourceInfo);
                    return;
                }
                if (ptrNodeSourceInfo != null)
                {
                    // The same non-feature node id, or a feature whose name matches the cursor's,
                    // replaces the cursor instead of stacking a duplicate; e.g. cursor NodeId 5
                    // and new page NodeId 5 gives ReplaceCurrentPage, while NodeId 6 gives
                    // AddHistoryPage.
                    if ((ptrNodeSourceInfo.NodeId == currentNodeSourceInfo.NodeId && featureSourceInfo == null) ||
                        featureSourceInfo != null && featureSourceInfo.Name == ptrNodeSourceInfo.Name)
                    {
                        navigationPointer.CurrentNavigationHistory.ReplaceCurrentPage(currentNodeSourceInfo);
                    }
                    else
                    {
                        navigationPointer.CurrentNavigationHistory.AddHistoryPage(currentNodeSourceInfo);
                    }
                    return;
                }
                //cursor is DummyHistoryPage, AssemblyCollection, etc
                var toolAssembly = (IToolAssembly)navigationPointer;
                if (itemsNodeSourceInfo != null)
                {
                    // Root pages restart building from scratch and other pages restart from their
                    // node id, both for the current brand.
                    if (itemsNodeSourceInfo.IsRootPage)
                        toolAssembly.StartBuildingNew(_workflowAggregator.CurrentBrand);
                    else
                        toolAssembly.StartBuildingNewFromNode(itemsNodeSourceInfo.NodeId, _workflowAggregator.CurrentBrand);

                    // The cursor is re-read after the StartBuilding call; the page found there
                    // inherits the requested page's filter list, and a null cursor is skipped.
                    var newCursorObj = (IToolsSourceInfo)navigationPointer.CurrentNavigationHistory.Cursor;
                    if (newCursorObj != null)
                        newCursorObj.FilterList = itemsNodeSourceInfo.FilterList;

                }
                else if (featureSourceInfo != null)
                {
                    // Feature pages start a tool advisor search with a null argument instead of
                    // building from a node.
                    toolAssembly.StartToolAdvisorSearch(null);
                }

                return;
            }

            navigationPointer.CurrentNavigationHistory.AddHistoryPage(node);

        }
    }
}
