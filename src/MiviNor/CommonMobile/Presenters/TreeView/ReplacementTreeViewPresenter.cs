/*
 * Tree presenter for tool replacements. It plugs replacement-specific filters, children and filter
 * integration into TreeViewPresenter2Base and sets the tool assembly on the model built by the
 * base. CreateModelAsync returns a model carrying a loading message at once and computes the tree
 * on a task.
 */
using System;
using System.Collections.Generic;
using MiviNor.API.Provider.ToolItemsProvider;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public class ReplacementTreeViewPresenter : TreeViewPresenter2Base<ReplacementItemSourceInfo>
	{

        public ReplacementTreeViewPresenter(
            IWorkflowAggregator workflowAggregator,
            CreateTempToolAssemblyTask createTempToolAssemblyTask,
            ToolItemsProvider toolItemsProvider,
            FiltersPresenter filtersPresenter,
            ISession session,
            IUser user,
			NavigationBarModelProducer2 navigationBarModelProducer) : base(workflowAggregator, createTempToolAssemblyTask, toolItemsProvider, filtersPresenter, session, user, navigationBarModelProducer)
		{
		}

        protected override IGroupedFilters GetFilters(ReplacementItemSourceInfo treeNode)
        {
            return treeNode.Filters;
        }

		protected override IEnumerable<IToolsSourceInfo> GetTreeChildren(
            IToolAssembly toolAssembly,
		    ReplacementItemSourceInfo treeNode,
		    IGroupedFilters filters,
		    ToolItemNodeViewModel dalViewModel)
        {
            bool isAnyReplacementFoundInSearch;
            bool isAnyReplacementFoundOutsideSearch;
            
            // Replacements come from the tools tree data provider obtained with the default Brand
            // value; the two out flags report whether any replacement was found inside and outside
            // the search.
            var children = _workflowAggregator.ApplicationContext
                .GetProvider<IToolsTreeDataProvider>(default(MiviNor.Enumerations.Enum.Brand))
				.FindToolReplacements(treeNode, out isAnyReplacementFoundInSearch, out isAnyReplacementFoundOutsideSearch);
            
            // show fail message
            if (!isAnyReplacementFoundInSearch && !isAnyReplacementFoundOutsideSearch)
            {
                // Only when both flags are false: the user is warned, the assembly pointer is
                // reset to itself, navigation returns to the assembly view on the UI thread, and
                // null is returned instead of children.
                MessageHelper.ShowWarning(Resource.ObsoleteToolNoReplacement, Resource.Warning);
                // back to ToolAssembly
                toolAssembly.SetPointerToSelf();
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    _workflowAggregator.ShowAssemblyView(toolAssembly);
                });
                // return empty
                return null;
            }

            // If either flag is true the provider's result is returned as it is.
            return children;
        }

		protected override FiltersIntegration CreateFiltersIntegration(IToolAssembly toolAssembly, ReplacementItemSourceInfo treeNode)
		{
			return new FiltersIntegration(_filtersPresenter, _session, toolAssembly, treeNode);
		}

		public TreeViewPresenter2.Model CreateModelAsync(IToolAssembly toolAssembly, ReplacementItemSourceInfo replacementItemSourceInfo)
		{
			var result = new TreeViewPresenter2.Model { LoadingMessage = Resource.OpeningCatalogue };
			// The outer model is passed into CreateModel as the parent, so the background build
			// works with the same object the caller already holds.
			result.CalculatedModel = TaskHelper.StartNewFromCreateModel(() =>
				CreateModel(toolAssembly, replacementItemSourceInfo, result));
			return result;
		}

		public TreeViewModel CreateModel(IToolAssembly toolAssembly, ReplacementItemSourceInfo treeNode, TreeViewPresenter2.Model parentModel)
		{
			Logger.Log.Info("ReplacementTreeViewPresenter.CreateModel: RelatedItemId-{0}, IsMachineSide-{1}", treeNode.AssemblyToolItemId, treeNode.AssemblyItemGroup);

			// A null result from the base is passed through without setting the tool assembly.
			var result = CreateModelBase(toolAssembly, treeNode, parentModel);

			if (result != null)
			{
                result.ToolAssembly = toolAssembly;
			}
			return result;
		}
	}
}
