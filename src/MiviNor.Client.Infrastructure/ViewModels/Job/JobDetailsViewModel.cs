using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// The current job with one tab per pane: information, tools, features and workholding. A
    /// tab click moves the job pointer; the job controller then enters this view model with the
    /// pane to show.
    /// </summary>
    public class JobDetailsViewModel : ActivityViewModel
    {
        private readonly IWorkpieceMaterialService _materialService;
        private readonly NcMachineController _machineController;
        private NotifyObject _currentViewModel;

        public readonly MenuBarItemViewModel __jobInformationItemViewModel;
        public readonly MenuBarItemViewModel __toolsListItemViewModel;
        public readonly MenuBarItemViewModel __jobFeatureListItemViewModel;
        public readonly MenuBarItemViewModel __workholdingListViewModel;

        public JobDetailsViewModel(IApplicationContext context, IWorkpieceMaterialService materialService,
            NcMachineController machineController) : base(context)
        {
            _materialService = materialService;
            _machineController = machineController;

            __jobInformationItemViewModel = CreateTab("JobInformationTabButton", Resource.Information,
                pointer => pointer.StartEditingJob(Job));
            __toolsListItemViewModel = CreateTab("JobToolsTabButton", Resource.Tools,
                pointer => pointer.StartEditingJobToolAssemblies(Job));
            __jobFeatureListItemViewModel = CreateTab("JobFeaturesTabButton", Resource.Features,
                pointer => pointer.StartEditingJobFeatures(Job));
            __workholdingListViewModel = CreateTab("JobWorkholdingTabButton", Resource.WorkholdingList,
                pointer => pointer.StartEditingJobWorkholdingAssemblies(Job));
            MenuBarItems = new List<MenuBarItemViewModel>
            {
                __jobInformationItemViewModel, __toolsListItemViewModel, __jobFeatureListItemViewModel, __workholdingListViewModel
            };
        }

        public List<MenuBarItemViewModel> MenuBarItems { get; }

        private IJob _job;

        /// <summary>
        /// The current job unless a job was set.
        /// </summary>
        public IJob Job
        {
            get { return _job ?? GetCurrentJob(); }
            set { _job = value; }
        }

        public NotifyObject CurrentViewModel
        {
            get { return _currentViewModel; }
            private set
            {
                if (_currentViewModel == value)
                    return;
                (_currentViewModel as IViewEnterOrLeave)?.Leave();
                _currentViewModel = value;
                RaisePropertyChanged(() => CurrentViewModel);
                (_currentViewModel as IViewEnterOrLeave)?.Enter(null);
            }
        }

        /// <summary>
        /// Shows the pane named by the JobDisplayParams; other parameters keep the current pane.
        /// </summary>
        public override void Enter(object obj)
        {
            var displayParams = obj as JobDisplayParams;
            if (displayParams != null)
                ShowPane(displayParams.JobDetailsPane);
        }

        public override void Leave()
        {
            (_currentViewModel as IViewEnterOrLeave)?.Leave();
        }

        /// <summary>
        /// Rebuilds the information pane, so it shows the job as it is now. Other panes are left
        /// alone.
        /// </summary>
        public void RefreshJobInformationViewModel()
        {
            if (_currentViewModel is JobInformationViewModel)
                CurrentViewModel = CreateJobInformationViewModel();
        }

        private void ShowPane(JobDetailsPane pane)
        {
            foreach (var tab in MenuBarItems)
                tab.IsSelected = false;

            var activity = Get<IActivity>();
            switch (pane)
            {
                case JobDetailsPane.Tools:
                    __toolsListItemViewModel.IsSelected = true;
                    CurrentViewModel = new ToolAssemblySummaryViewModel(this, activity);
                    break;
                case JobDetailsPane.Workholding:
                    __workholdingListViewModel.IsSelected = true;
                    CurrentViewModel = new WorkholdingAssemblySummaryViewModel(this, activity);
                    break;
                case JobDetailsPane.Features:
                    __jobFeatureListItemViewModel.IsSelected = true;
                    // Shown once its features are loaded: its page (FeaturesForJobPresenter) builds its spreadsheet
                    // from them and must not be handed a new list of them before it has.
                    var features = new JobFeaturesViewModel(this, activity, Job);
                    features.ExecuteAsyncTask.ContinueWith(t => CurrentViewModel = features);
                    break;
                default:
                    __jobInformationItemViewModel.IsSelected = true;
                    CurrentViewModel = CreateJobInformationViewModel();
                    break;
            }
        }

        private JobInformationViewModel CreateJobInformationViewModel()
        {
            return new JobInformationViewModel(this, Job, new JobInfoEdit(Job.Info), _materialService,
                _machineController?.GetNcMachineService());
        }

        /// <summary>
        /// A click on the selected tab does nothing.
        /// </summary>
        private MenuBarItemViewModel CreateTab(string uniqueId, string name, Action<IJobCollection> startEditing)
        {
            return new MenuBarItemViewModel(null)
            {
                UniqueId = uniqueId,
                Name = name,
                Visible = true,
                ClickAction = tab =>
                {
                    if (!tab.IsSelected && Job != null)
                        startEditing(GetUser().JobCollectionPointer);
                }
            };
        }
    }
}
