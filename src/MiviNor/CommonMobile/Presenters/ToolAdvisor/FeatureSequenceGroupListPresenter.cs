/*
 * Builds the page that lists machining sequence group strategies for a feature strategy, in a
 * background task. The page view model is initialized with the strategy and asked for data once.
 * If the data still has no group results, or the navigation history has moved on to another page,
 * the UI is sent to the last visible history page and the task returns null. Otherwise each group
 * becomes a tree item that opens that group's feature sequence list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public class FeatureSequenceGroupListPresenter
	{
		readonly IWorkflowAggregator _workflowAggregator;

		readonly IUser _user;

		readonly IApplicationContext _context;

		readonly NavigationBarModelProducer2 _navigationBarModelProducer;

		public FeatureSequenceGroupListPresenter(IWorkflowAggregator workflowAggregator, IUser user, IApplicationContext context, NavigationBarModelProducer2 navigationBarModelProducer)
		{
			_workflowAggregator = workflowAggregator;
			_user = user;
			_context = context;
			_navigationBarModelProducer = navigationBarModelProducer;
		}

		public Model CreateModel(IMachiningFeatureStrategy featureStrategy)
		{
            Logger.Log.Info("FeatureSequenceGroupListPresenter.CreateModel " + featureStrategy.ToString());

		    // Registered as the active view model for data access before the background task
		    // starts, so the loading runs against it.
		    var viewModel = new MachiningSequenceGroupsListPageViewModel(_context);
            _workflowAggregator.SetActiveViewModelForDal(viewModel);

            Model model = new Model()
            {
                LoadingMessage = viewModel.WaitMessage
            };
            // Default parameters, marked so tests do not wait for this task.
            var startParameters = default(TaskHelper.StartTaskParameters);
            model.CalculatedModel = TaskHelper.StartNewFromCreateModel(
                () => CreateCalculatedModel(featureStrategy, viewModel, model),
                startParameters.DoNotWaitForTasksInTests()
            );

            return model;
		}


		/// <summary>
		/// Returns the tree page model; when loading reported an error, the page is returned
		/// without items and the error is stored on the model. Returns null when navigation was
		/// redirected.
		/// </summary>
		FeatureSequenceTreeViewModel CreateCalculatedModel(IMachiningFeatureStrategy featureStrategy, MachiningSequenceGroupsListPageViewModel viewModel, Model model)
		{
            var toolAssembly = _user.CurrentJob.CurrentToolAssembly;

			viewModel.Initialize(featureStrategy);

            NavigationBarModel navigationBarModel = null;


            object exceptionMessage = null;
            bool loadNext = true;
            bool retry = false;

            navigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly, featureStrategy);

            var vm = new FeatureSequenceTreeViewModel()
            {
                NavigationBarModel = navigationBarModel,
                Title = Common.ClientLocalizableResources.Resource.SelectMachiningGroupStrategy,
                Items = new List<ISingleTreeItemModel>()
            };

            // UpdateData runs at most once. If it returns false, the loop ends. If it returns true
            // and GroupResults is still null, the second pass finds retry set, shows the last
            // visible history page and returns null. If results were already present, the loop is
            // skipped.
            while (loadNext && viewModel.Strategy.GroupResults == null)
            {
                if (retry)
                {
                    var newPage = toolAssembly.CurrentNavigationHistory.VisiblePages.Last();
                    TaskHelper.BeginInvokeOnUIThread(() => _workflowAggregator.ShowScreenFromHistoryPage(newPage, toolAssembly));
                    return null;
                }

                loadNext = viewModel.UpdateData(out exceptionMessage);
                retry = true;
            }

            // An error message takes priority over the fast-forward check below.
            if (exceptionMessage != null)
            {
                model.ExceptionMessage = exceptionMessage;
                return vm;
            }

            // If loading moved the history past this strategy, that newer page is shown on the UI
            // thread in place of this list.
            var fastForwardedPage = toolAssembly.CurrentNavigationHistory.VisiblePages.Last();
            if (fastForwardedPage != featureStrategy)
            {
                TaskHelper.BeginInvokeOnUIThread(() => _workflowAggregator.ShowScreenFromHistoryPage(fastForwardedPage, toolAssembly));
                return null;
            }

			foreach (var machiningSequenceGroup in viewModel.Strategy.GroupResults)
			{
			    // Each item's click handler captures its own group through this local variable.
			    var machiningSequenceGroupCopy = machiningSequenceGroup;
				var itemModel = new SingleTreeItemModel
				{
					Image = null,
					Title = machiningSequenceGroup.Name,
					OnClick = x => _workflowAggregator.ShowFeatureSequenceList(machiningSequenceGroupCopy)
				};
				vm.Items.Add(itemModel);
            }

            return vm;
		}


	    public class Model : ModelBase
	    {
	        public Task<FeatureSequenceTreeViewModel> CalculatedModel { get; internal set; }

	        internal Model()
	        {
	        }
	    }
	}
}
