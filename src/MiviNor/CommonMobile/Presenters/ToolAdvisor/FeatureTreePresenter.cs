/*
 * Builds the model for a tree page listing machining feature groups. CreateModel returns at once
 * with a loading message, while a background task fills CalculatedModel with one tree item per
 * group plus a navigation bar, or null on error or when navigation has moved to a leaf page.
 * Clicking an item leaves the node list view model and runs the group's command on a long-running
 * task stored as the model's LoadingTask; closing the model also leaves it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeatureTreePresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IUser _user;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;
        private readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;

        public FeatureTreePresenter(IWorkflowAggregator workflowAggregator, CreateTempToolAssemblyTask createTempToolAssemblyTask, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _createTempToolAssemblyTask = createTempToolAssemblyTask;
            _user = user;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        public class Model: ModelBase, IClosingAwareModel
        {
            public Task<TreeViewCalculatedModel> CalculatedModel { get; internal set; }
            public MachiningFeatureNodeListViewModel DalViewModel { get; set; }

            public override Task Close()
            {
                base.Close();
                // Leaves the node list view model only if one was attached.
                DalViewModel?.Leave();
                return TaskHelper.CompletedTask;
            }
        }

        public Model CreateModel(IFeatureSourceInfo nodeSourceInfo)
        {
            Logger.Log.Info("FeatureTreePresenter.CreateModel " + nodeSourceInfo);
            var viewModel = new MachiningFeatureNodeListViewModel(_workflowAggregator.ApplicationContext);
            // Registers the new view model as the active one before its data is loaded in the
            // background.
            _workflowAggregator.SetActiveViewModelForDal(viewModel);
            return CreateModel(viewModel);
        }

        private TreeViewCalculatedModel CreateCalculatedModel(MachiningFeatureNodeListViewModel viewModel, Model model)
        {
            var res = new TreeViewCalculatedModel();

            // Ensures a current job and tool assembly exist, since the next line reads them from
            // the user.
            _createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(_user);
            var toolAssembly = _user.CurrentJob.CurrentToolAssembly;
            NavigationBarModel navigationBarModel = null;
            object ex = null;
            // Starting true forces at least one UpdateData call, even when Groups is already
            // filled.
            var refreshNeeded = true;
            bool forced = false;
            while (true)
            {
                // Checked only after an update: if the navigation history now ends on a leaf page,
                // no tree model is produced.
                if(forced && toolAssembly.CurrentNavigationHistory.VisiblePages.Last() is IFeatureItemsLeafSourceInfo) return null;
                var nodeGroups = viewModel.Groups;
                if(!refreshNeeded && nodeGroups != null) break;
                // UpdateData reports whether another pass is needed; the loop ends once it returns
                // false and Groups is non-null.
                refreshNeeded = viewModel.UpdateData(ref ex, null);
                navigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly);

                forced = true;
            }
            if (ex != null)
            {
                // Errors collected by UpdateData are surfaced through the model instead of
                // building items.
                model.ExceptionMessage = ex;
                return null;
            }

            var items = new List<ISingleTreeItemModel>();

            foreach (var _node in viewModel.Groups)
            {
                // Per-iteration copy captured by the click handler below.
                var nodeCopy = _node;
                var newItem = new SingleTreeItemModel
                {
                    ChildrenCount = 0,
                    Image = ImagePathProvider.Instance.GetImagePath(_node.ImageId, _workflowAggregator.CurrentBrand),
                    Title = _node.Name,
                    Enabled = _node.IsEnabled,
                    Branding = _workflowAggregator.CurrentBranding,
                    OnClick = x =>
                    {
                        model.LoadingTask = TaskHelper.StartNewLongRunning(() =>
                        {
                            // The list view model is left before the group's command runs.
                            viewModel.Leave();
                            nodeCopy.ToolPressedCommand.Execute(null);
                        });
                    },
                    IsSelected = _node.IsLastSelected
                };
                items.Add(newItem);
            }

            res.NavigationBarModel = navigationBarModel;
            res.Items = items;
            return res;
        }

        public Model CreateModel(MachiningFeatureNodeListViewModel viewModel)
        {
            var model = new Model()
            {
                LoadingMessage = viewModel.WaitMessage,
                DalViewModel = viewModel,
            };
            
            // Runs the item calculation off the caller so the model can be shown while loading.
            model.CalculatedModel = TaskHelper.StartNewFromCreateModel(() =>
            {
                return CreateCalculatedModel(viewModel, model);
            });

            return model;
        }
    }
}
