/*
 * Builds the mobile view models for a job's tool list and workholding list. The synchronous
 * methods read the job from the application context and take a data-layer model from the caller.
 * The async methods first set the user's current job. Inside the delegate given to
 * TaskHelper.StartNewFromCreateModel, they then create the data-layer model, a breadcrumb
 * navigation bar and the mobile model. Every path ends in Initialize, which publishes a navigation
 * update and then binds the mobile model to the data-layer model. The constructor's collaborators
 * are shared by all calls.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Interface;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Models;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    /// <summary>
    /// Presenter for the tools for the root job
    /// </summary>
    public class ToolAssembliesTabPresenter
    {
        #region Construction and Destruction

        /// <summary>
        /// Only stores the collaborators and does no work. The presenter can be reused for several
        /// jobs because the job is supplied per call.
        /// </summary>
        public ToolAssembliesTabPresenter(
            IWorkflowAggregator workflowAggregator, 
            IUser user, 
            Activity activity, 
            IRenameDialog renameDialog, 
            DownloadModelDropDownGenerator downloadModelDropDownGenerator,
            NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _navigationBarModelProducer = navigationBarModelProducer;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            _workflowAggregator = workflowAggregator;
            _user = user;
            _activity = activity;
            _renameDialog = renameDialog;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the model synchronously on the caller's thread. The job is read from the
        /// application context rather than passed in.
        /// </summary>
        public ToolAssemblySummaryMobileViewModel CreateToolAssembliesModel(ToolAssemblySummaryViewModel dalViewModel)
        {
            // Unlike the async variant, this does not change _user.CurrentJob.
            var job = _workflowAggregator.ApplicationContext.GetCurrentJob();
            var model = new ToolAssemblySummaryMobileViewModel(job, _workflowAggregator, _renameDialog, 
                _downloadModelDropDownGenerator);
            Initialize(job, model, dalViewModel);

            return model;
        }

        /// <summary>
        /// Synchronous counterpart for workholding assemblies. Like CreateToolAssembliesModel, it
        /// takes the job from the application context and runs on the caller's thread.
        /// </summary>
        public WorkholdingAssemblySummaryMobileViewModel CreateWorkholdingAssembliesModel(WorkholdingAssemblySummaryViewModel dalViewModel)
        {
            var job = _workflowAggregator.ApplicationContext.GetCurrentJob();
            var model = new WorkholdingAssemblySummaryMobileViewModel(job, _workflowAggregator, _renameDialog, 
                _downloadModelDropDownGenerator);
            Initialize(job, model, dalViewModel);

            return model;
        }

        public Task<ToolAssemblySummaryMobileViewModel> CreateToolAssembliesModelAsync(IJob job, Action afterCopyItemAction = null)
        {
            // Assigned on the caller's thread before the model delegate is queued, so the current
            // job is switched even if building the model later fails.
            _user.CurrentJob = job;
            // Captured once for the title item. The log line inside the delegate reads job.Info
            // again.
            var jobInfo = job.Info;

            return TaskHelper.StartNewFromCreateModel(() =>
            {
                Logger.Log.Info("ToolAssembliesForJob, JobID: {0}", job.Info.Id);

                var dalViewModel = new ToolAssemblySummaryViewModel(_workflowAggregator.ApplicationContext, _activity);
                
                // The constructor callback reopens the job edit screen on the tool list subview.
                var navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowJobEditScreen(job, EditJobSubviewType.ToolList));
                // The first breadcrumb shows the job title, is marked selected and opens the job
                // information subview when clicked.
                navigationBarModel.Items.Add(
                   new NavigationBarItem
                   {
                       Text = jobInfo.Title, 
                       ShouldBeSelected = true, 
                       OnClick = () => _workflowAggregator.ShowJobEditScreen(job, EditJobSubviewType.JobInformation)
                   });
                // This final breadcrumb has no OnClick, so it is only a label.
                navigationBarModel.Items.Add(new NavigationBarItem { Text = Resource.Tools});
                // NavigationBarModel is set in the initializer so that it is in place before
                // Initialize runs.
                var model = new ToolAssemblySummaryMobileViewModel(job, _workflowAggregator, _renameDialog, 
                    _downloadModelDropDownGenerator) {NavigationBarModel = navigationBarModel};

                // Initialize also publishes a separate navigation model from
                // NavigationBarModelProducer2. The model therefore carries its own bar, and a
                // second bar goes out through the event hub.
                Initialize(job, model, dalViewModel);
                
                return model;
            });
        }

        /// <summary>
        /// Mirrors CreateToolAssembliesModelAsync, with two differences: it uses the workholding
        /// data-layer model, and its bar callback targets the WorkholdingList subview.
        /// </summary>
        public Task<WorkholdingAssemblySummaryMobileViewModel> CreateWorkholdingAssembliesModelAsync(IJob job, Action afterCopyItemAction = null)
        {
            _user.CurrentJob = job;
            var jobInfo = job.Info;

            return TaskHelper.StartNewFromCreateModel(() =>
            {
                Logger.Log.Info("ToolAssembliesForJob, JobID: {0}", job.Info.Id);

                var dalViewModel = new WorkholdingAssemblySummaryViewModel(_workflowAggregator.ApplicationContext, _activity);
                                
                var navigationBarModel = new NavigationBarModel(() => _workflowAggregator.ShowJobEditScreen(
                    job, 
                    EditJobSubviewType.WorkholdingList));
                navigationBarModel.Items.Add(
                   new NavigationBarItem
                   {
                       Text = jobInfo.Title, 
                       ShouldBeSelected = true, 
                       OnClick = () => _workflowAggregator.ShowJobEditScreen(
                           job, 
                           EditJobSubviewType.JobInformation)
                   });
                // This uses the same Resource.Tools label as the tool list breadcrumb.
                navigationBarModel.Items.Add(new NavigationBarItem { Text = Resource.Tools});

                var model = new WorkholdingAssemblySummaryMobileViewModel(job, _workflowAggregator, _renameDialog, 
                    _downloadModelDropDownGenerator) {NavigationBarModel = navigationBarModel};

                Initialize(job, model, dalViewModel);
                
                return model;
            });
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The order is fixed for all four create methods. The navigation is generated from the job
        /// and published on EventAggregator.Hub with this presenter as the sender. Only after that
        /// is the model handed its data-layer view model.
        /// </summary>
        private void Initialize(IJob job, AssemblySummaryMobileViewModel model, AssemblySummaryViewModel dalViewModel)
        {
            var navigationModel = _navigationBarModelProducer.GenerateNavigation(job); 
            EventAggregator.Hub.Publish(new UpdateNavigationBarEvent(this, navigationModel));

            model.Initialize(dalViewModel);
        }
        #endregion

        #region Fields
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IUser _user;
        private readonly Activity _activity;
        private readonly IRenameDialog _renameDialog;
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;
        private DownloadModelDropDownGenerator _downloadModelDropDownGenerator;
        #endregion

        #region Nested classes

        /// <summary>
        /// Row wrapper over SpreadSheetRow&lt;object&gt; that passes any model object straight to
        /// the base. Table entries reference it through their SpreadSheetRow property.
        /// </summary>
        public class ToolAssemblyListSpreadSheetRow : MiviNor.CommonMobile.Presenters.ProductView.SpreadSheetRow<Object>
        {
            public ToolAssemblyListSpreadSheetRow(object model)
                : base(model)
            {
            }
        }
        #endregion
    }
}
