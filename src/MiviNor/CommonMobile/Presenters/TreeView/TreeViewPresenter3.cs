/*
 * Builds a tree screen model for a tree node of the current job's tool assembly. CreateModel
 * builds the breadcrumb bar first, which also records the node in the assembly's history. It then
 * loads nodes through a fresh ToolItemNodeViewModel and turns each node into a clickable tree
 * item. CreateModelAsync runs the same work on a task.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public class TreeViewPresenter3
	{
		protected readonly IWorkflowAggregator _workflowAggregator;
		protected readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;
		protected readonly FiltersPresenter _filtersPresenter;
		private readonly ISession _session;
		protected readonly IUser _user;
	    private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

	    public TreeViewPresenter3(IWorkflowAggregator workflowAggregator,
			CreateTempToolAssemblyTask createTempToolAssemblyTask,
			FiltersPresenter filtersPresenter,
			ISession session,
			IUser user,
            NavigationBarModelProducer2 navigationBarModelProducer)
		{
			_workflowAggregator = workflowAggregator;
			_createTempToolAssemblyTask = createTempToolAssemblyTask;
			_user = user;
		    _navigationBarModelProducer = navigationBarModelProducer;
			_filtersPresenter = filtersPresenter;
			_session = session;
		}

        public System.Threading.Tasks.Task<TreeViewModel> CreateModelAsync(TreeItemsNodeSourceInfo parentTreeNodeId)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(parentTreeNodeId));
        }

        public TreeViewModel CreateModel(TreeItemsNodeSourceInfo treeNode)
        {
			Logger.Log.Info("TreeViewPresenter3.CreateModel: {0}", treeNode.NodeId);

            var currentJob = _user.CurrentJob;
            // Assumes the user has a current job; the navigation below works on that job's current
            // tool assembly.
            var toolAssembly = currentJob.CurrentToolAssembly;

            var navigationModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly, treeNode);
            
            var model = new ToolItemNodeViewModel(_workflowAggregator.ApplicationContext);
			object node;
			var dataExist = model.UpdateData(out node);

            var result = new TreeViewModel
			{
			    ToolAssembly = toolAssembly,NavigationBarModel = navigationModel, Items = null
			};

            // When UpdateData reports no data the result is returned with Items still null, not an
            // empty list.
            if ( !dataExist)
				return result;

            var treeItemModels = new List<SingleTreeItemModel>();
			// A null Nodes collection is treated as empty, giving an empty item list.
			foreach (var node2 in model.Nodes ?? new System.Collections.ObjectModel.ObservableCollection<ToolItemGroupViewModel>())
			{
                var nodeCopy = node2;
				// ChildCount is read with its square brackets trimmed, e.g. "[12]" becomes 12;
				// int.Parse throws FormatException for text that is not a number.
				var treeItemModel = new SingleTreeItemModel
				{
                    Branding = _workflowAggregator.CurrentBranding,
					ChildrenCount = int.Parse(node2.ChildCount.Trim('[', ']')),
					Image = node2.ImageName.ToString(),
					Title = node2.Name,
					OnClick = x =>
					{
                        // The node's command runs first, then the screen is shown from the
                        // assembly cursor, so the screen reflects whatever state that command
                        // leaves.
                        nodeCopy.ToolPressedCommand.Execute(null);
                        _workflowAggregator.ShowScreenFromToolAssemblyCursor(toolAssembly);
					}
				};
				treeItemModels.Add(treeItemModel);
			}

			result.Items = treeItemModels;

			// Filters are only attached when a filters presenter was supplied.
			if (_filtersPresenter != null)
				result.Filters = new FiltersIntegration(_filtersPresenter, _session, toolAssembly, treeNode);
			
			return result;
		}
	}
}
