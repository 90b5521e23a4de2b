/*
 * Tabbed mobile view model for job details that mirrors whichever tab the wrapped job details view
 * model currently shows. Initialize stores the wrapped model, copies the visible tabs, builds the
 * child for the current tab, and then subscribes to property changes. After that, every
 * CurrentViewModel change on the wrapped model rebuilds the child. The tool assembly, workholding
 * assembly and features tabs build their child inside a task that is handed to the wrapped model's
 * ExecuteAsyncTask, while the job information tab is built inline. A current view model of any
 * other type leaves the child as it is.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.CommonMobile.Presenters.MyShop
{
    public class JobDetailsMobileViewModel : TabbedViewModelBase, IModelWithDalViewModel
    {
        /// <summary>
        /// DalPropertyChanged compares this text with PropertyChangedEventArgs.PropertyName, so it
        /// must match the wrapped model's property name exactly.
        /// </summary>
        private static readonly String CurrentViewModelPropertyName = "CurrentViewModel";

        private IWorkflowAggregator _workflowAggregator;

        public MiviNor.Client.Infrastructure.ViewModels.Job.JobDetailsViewModel DalViewModel { get; set; }

        MiviNor._Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get { return DalViewModel; }
        }

        public MiviNor.Interface.IJob Job
        {
            // This reads through DalViewModel on every access, so using it before Initialize
            // throws a NullReferenceException.
            get { return DalViewModel.Job; }
        }

        public JobDetailsMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        /// <summary>
        /// Inicialization
        /// </summary>
        /// <param name="viewModel"></param>
        public void Initialize(JobDetailsViewModel viewModel)
        {
            DalViewModel = viewModel;

            // This copies only the items whose Visible is true at this moment; nothing here
            // refreshes the collection later.
            Tabs = new ObservableCollection<MenuBarItemViewModel>(DalViewModel.MenuBarItems.Where(x => x.Visible));
            UpdateCurrentViewModel();

            // The subscription comes after the first build, so changes raised before this line do
            // not trigger a rebuild.
            SubscribeToDalModelPropertyChanged(DalViewModel);
        }

        private void UpdateCurrentViewModel()
        {
            // With no current tab there is nothing to build, and the existing child is kept.
            if (DalViewModel.CurrentViewModel == null)
            {
                return;
            }
            
            if (DalViewModel.CurrentViewModel is ToolAssemblySummaryViewModel)
            {
                var presenterToUse = _workflowAggregator.Container.Resolve<ToolAssembliesTabPresenter>();
                var toolAssemblySummary = (ToolAssemblySummaryViewModel)DalViewModel.CurrentViewModel;
                // The child is built inside the task. The ReferenceEquals check drops the result
                // if the wrapped model switched tabs in the meantime, so a slow build cannot
                // replace a newer tab's child. The task returns whichever child is current once
                // the check is done.
                var toolAssemblyEditSummaryModelTask = TaskHelper.StartNewFromCreateModel(() =>
                {
                    var model = presenterToUse.CreateToolAssembliesModel(toolAssemblySummary);
                    if (ReferenceEquals(DalViewModel.CurrentViewModel, toolAssemblySummary))
                    {
                        CurrentViewModel = model;
                    }
                    return CurrentViewModel;
                });
                // Handing the task to ExecuteAsyncTask lets the wrapped model track it, and this
                // method returns without waiting for it.
                DalViewModel.ExecuteAsyncTask = toolAssemblyEditSummaryModelTask;
                return;
            }
            
            if (DalViewModel.CurrentViewModel is WorkholdingAssemblySummaryViewModel)
            {
                // Workholding assemblies are built by the same ToolAssembliesTabPresenter as tool
                // assemblies, but through its workholding method.
                var presenterToUse = _workflowAggregator.Container.Resolve<ToolAssembliesTabPresenter>();
                var workholdingAssemblySummary = (WorkholdingAssemblySummaryViewModel)DalViewModel.CurrentViewModel;
                var workholdingAssemblyEditSummaryModelTask = TaskHelper.StartNewFromCreateModel(() =>
                {
                    var model = presenterToUse.CreateWorkholdingAssembliesModel(workholdingAssemblySummary);
                    if (ReferenceEquals(DalViewModel.CurrentViewModel, workholdingAssemblySummary))
                    {
                        CurrentViewModel = model;
                    }
                    return CurrentViewModel;
                });
                DalViewModel.ExecuteAsyncTask = workholdingAssemblyEditSummaryModelTask;
                return;
            }
            
            if (DalViewModel.CurrentViewModel is JobInformationViewModel)
            {
                // This tab is built synchronously and assigned at once, so the staleness check
                // used by the task-based tabs is not needed here.
                var editJobTabModel = _workflowAggregator.Container.Resolve<EditJobTabPresenter>().CreateModel((JobInformationViewModel)DalViewModel.CurrentViewModel);
                CurrentViewModel = editJobTabModel;
                return;
            }

            if (DalViewModel.CurrentViewModel is JobFeaturesViewModel)
            {
                var presenterToUse = _workflowAggregator.Container.Resolve<FeaturesForJobPresenter>();
                var jobFeatures = (JobFeaturesViewModel) DalViewModel.CurrentViewModel;
                var featuresModelTask = TaskHelper.StartNewFromCreateModel(() =>
                {
                    var model = presenterToUse.CreateModel(jobFeatures);
                    // As with the assembly tabs, this discards the features model if the user
                    // moved to another tab while it was being built.
                    if (ReferenceEquals(DalViewModel.CurrentViewModel, jobFeatures))
                    {
                        CurrentViewModel = model;
                    }
                    return CurrentViewModel;
                });
                DalViewModel.ExecuteAsyncTask = featuresModelTask;
                return;
            }
        }

        /// <summary>
        /// Updating Tab presenter when handling DataModel chanes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void DalPropertyChanged(Object sender, PropertyChangedEventArgs args)
        {
            // Base handling runs first, and only a CurrentViewModel change rebuilds the child;
            // other property names are ignored here.
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == CurrentViewModelPropertyName)
            {
                UpdateCurrentViewModel();
            }
        }
    }
}
