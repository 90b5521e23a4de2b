/*
 * Presenters that build tree-view models for a catalogue node, in a related-items variant and a
 * general variant, both built on one shared base class. Each async entry point returns a
 * placeholder model with a loading message straight away. It then starts a task that runs
 * CreateModel, and the task's result becomes CalculatedModel. CreateModel passes the tool
 * assembly, the node and the placeholder model to CreateModelBase from the base class. That base
 * class supplies the node's filters, its filter integration and its children, and reads the
 * children from the tool items provider using the user's filter unit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MiviNor.API.Provider;
using MiviNor.API.Provider.ToolItemsProvider;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Filters;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models;
using UiModelsBase = MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	/// <summary>
	/// Формирователь ответа на запрос перехода в дерево элементов, уже 
	/// известных решений и подобных конструкций
	/// </summary>
    public class RelatedTreeViewPresenter2 : NonReplacementTreeViewPresenter2Base<ItemsSourceInfo>
    {
		/// <summary>
		/// constructor
		/// </summary>
		public RelatedTreeViewPresenter2(IWorkflowAggregator workflowAggregator, CreateTempToolAssemblyTask createTempToolAssemblyTask, ToolItemsProvider toolItemsProvider, FiltersPresenter filtersPresenter,
            ISession session, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
            : base(workflowAggregator, createTempToolAssemblyTask, toolItemsProvider, filtersPresenter, session, user, navigationBarModelProducer)
		{
		}

        /// <summary>
        /// The navigation bar is built from the tool assembly alone, so treeNode does not change
        /// it.
        /// </summary>
        protected override NavigationBarModel GenerateNavigation(IToolAssembly toolAssembly, ItemsSourceInfo treeNode)
        {
            return _navigationBarModelProducer.GenerateNavigation(toolAssembly);
        }

        /// <summary>
        /// Returns at once with the placeholder, whose loading message here is always the
        /// opening-catalogue text. The finished TreeViewModel comes later through CalculatedModel.
        /// </summary>
        public TreeViewPresenter2.Model CreateModelAsync(IToolAssembly toolAssembly, ItemsSourceInfo parentTreeNodeId)
        {
            var model = new TreeViewPresenter2.Model {LoadingMessage = Common.ClientLocalizableResources.Resource.OpeningCatalogue};

            // The lambda captures the placeholder, so the background CreateModel receives it as
            // the parent model.
            model.CalculatedModel = Helpers.TaskHelper.StartNewFromCreateModel(() => CreateModel(toolAssembly,parentTreeNodeId, model));

            return model;
        }


        /// <summary>
        /// Формирование модели корневого элемента дерева и его дочерних узлов
        /// </summary>
        /// <returns></returns>
        public TreeViewModel CreateModel(IToolAssembly toolAssembly, ItemsSourceInfo treeNode, TreeViewPresenter2.Model parentModel)
        {
            Logger.Log.Info("RelatedTreeViewPresenter2.CreateModel: RelatedItemId-{0}, IsMachineSide-{1}",
                treeNode.NodeId, treeNode.IsMachineSideRelated);

            // CreateModelBase can return null here, and the check below handles that case.
            var model = CreateModelBase(toolAssembly, treeNode, parentModel);

            // The assembly is stored only on a model that was actually built, so callers can read
            // it back from the result.
            if (model != null)
                model.ToolAssembly = toolAssembly;

            return model;
        }


    }


    /// <summary>
    /// Формирователь ответа на запрос перехода в дерево элементов
    /// </summary>
    public class TreeViewPresenter2 : NonReplacementTreeViewPresenter2Base<TreeItemsNodeSourceInfo>
	{
		/// <summary>
		/// constructor
		/// </summary>
		public TreeViewPresenter2(IWorkflowAggregator workflowAggregator, CreateTempToolAssemblyTask createTempToolAssemblyTask, ToolItemsProvider toolItemsProvider, FiltersPresenter filtersPresenter,
            ISession session, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
            : base(workflowAggregator, createTempToolAssemblyTask, toolItemsProvider, filtersPresenter,session, user, navigationBarModelProducer)
		{
		}

        /// <summary>
        /// The loading message depends on whether any filter is selected. For example, three flat
        /// filters with one selected give the filtering text, while none selected, or a null
        /// FilterList or FlatFilters, give the opening text.
        /// </summary>
        public Model CreateModelAsync(TreeItemsNodeSourceInfo treeNode)
        {
            var isFiltered = false;
            if (treeNode.FilterList?.FlatFilters != null)
                if (treeNode.FilterList.FlatFilters.Any(x=>x.IsSelected))
                    isFiltered = true;

            var model = new Model { LoadingMessage = isFiltered ? Common.ClientLocalizableResources.Resource.FilteringCatalog : Common.ClientLocalizableResources.Resource.OpeningCatalogue};

            // The task is started as long-running, and the placeholder is captured so CreateModel
            // can pass it on to the base class.
            model.CalculatedModel = Helpers.TaskHelper.StartNewLongRunning(() => CreateModel(treeNode, model), true, false, false,
                new Helpers.TaskHelper.StartTaskParameters().DoNotWaitForTasksInTests());

            return model;
        }
        /// <summary>
        /// Формирователь ответа на запрос перехода в дерево элементов
        /// </summary>
        public TreeViewModel CreateModel(TreeItemsNodeSourceInfo treeNode)
        {
            // No placeholder exists on this synchronous path, so null is passed as the parent
            // model.
            return CreateModel(treeNode, null);
        }

        /// <summary>
        /// Формирователь ответа на запрос перехода в дерево элементов
        /// </summary>
        public TreeViewModel CreateModel(TreeItemsNodeSourceInfo treeNode, Model model)
        {
            Logger.Log.Info("TreeViewPresenter2.CreateModel: {0}", treeNode.NodeId);

            // Unlike the related-items presenter, the assembly comes from
            // _createTempToolAssemblyTask for the current user rather than from the caller.
            var toolAssembly = _createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(_user);
            return CreateModelBase(toolAssembly, treeNode, model);
        }


        /// <summary>
        /// The object handed back by CreateModelAsync, pairing the base model's data with the task
        /// that yields the tree. The setter is internal, so only code in this assembly attaches the
        /// task.
        /// </summary>
        public class Model : UiModelsBase.ModelBase
        {
            /// <summary>
            /// Таск, возвращающий модель
            /// </summary>
            public Task<TreeViewModel> CalculatedModel { get; internal set; }
        }
    }


    /// <summary>
    /// Base class for both presenters, fixing how filters, filter integration and tree children are
    /// obtained for any node type T.
    /// </summary>
    public abstract class NonReplacementTreeViewPresenter2Base<T> : TreeViewPresenter2Base<T> where T : ITreeItemsNodeSourceInfo
    {
        protected NonReplacementTreeViewPresenter2Base(IWorkflowAggregator workflowAggregator, CreateTempToolAssemblyTask createTempToolAssemblyTask, ToolItemsProvider toolItemsProvider, FiltersPresenter filtersPresenter,
            ISession session, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
            : base(workflowAggregator, createTempToolAssemblyTask, toolItemsProvider,filtersPresenter, session, user, navigationBarModelProducer)
        {
        }

        protected override IGroupedFilters GetFilters(T treeNode)
        {
            // Calls the static GetFilters on the base class closed over IHistoryPage, so how
            // filters are read from the node does not vary with T.
            return TreeViewPresenter2Base<IHistoryPage>.GetFilters(treeNode);
        }

        protected override FiltersIntegration CreateFiltersIntegration(IToolAssembly toolAssembly, T treeNode)
        {
            // A new integration is created on each call, binding the filters presenter and session
            // to this assembly and node.
            return new FiltersIntegration(_filtersPresenter, _session, toolAssembly, treeNode);
        }

        /// <summary>
        /// The provider's children of the node in the user's filter unit; the filters that come
        /// with them are kept on the assembly and the data view model.
        /// </summary>
        protected override IEnumerable<IToolsSourceInfo> GetTreeChildren(IToolAssembly toolAssembly, T treeNode, IGroupedFilters filters, Client.Infrastructure.ViewModels.ToolItemNodeViewModel dalViewModel)
        {
            // The provider returns both the children and their filters, and the user's preferred
            // filter unit shapes the query.
            var result = _toolItemsProvider.GetTreeChildren(treeNode, filters, _user.Preferences.FilterUnit);
            // Runs before the children are returned, so the assembly and the view model already
            // hold the filters that came with them.
            SetFiltersInAssembly(toolAssembly, dalViewModel, result);
            return result.ToolsSourceInfos;
        }

    }
}
