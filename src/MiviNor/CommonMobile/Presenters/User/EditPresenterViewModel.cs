/*
 * Holds the state behind the edit-job split view: the job being edited, its JobDetailsViewModel,
 * and the presenters that build each right-hand subview. Initialize stores the job and shows the
 * requested subview. Each SwitchTo method passes SetMainViewModel a factory that builds the
 * matching model through its presenter from the stored job, so Initialize must run before any
 * switch. Report downloads are split in two: menu clicks only raise OnDownloadReportPressed, while
 * DownloadReport writes a timestamped file to the local current directory and completes with its
 * path. Close waits for any pending loading task before closing the base view.
 */
using System;
using System.Threading.Tasks;

using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers.Export;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Types;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.DrateDex;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.Jobs;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class EditPresenterViewModel : SplitViewWithMenuOnTheLeftSide<IEditJobSplitViewMainViewModel>, IModelWithDalViewModel
    {
        internal IJob Job { get { return _job; } }

        public event Action<object, ReportDownloadFileFormat> OnDownloadReportPressed;

        /// <summary>
        /// With no subscribers the event is not raised and nothing happens.
        /// </summary>
        internal virtual void OnOnDownloadReportPressed(object sender, ReportDownloadFileFormat obj) => OnDownloadReportPressed?.Invoke(sender, obj);
        private IJob _job;

        private readonly EditJobTabPresenter _editJobTabPresenter;

        private readonly ToolAssembliesTabPresenter _toolAssembliesTabPresenter;

        private readonly FeaturesForJobPresenter _featuresForJobPresenter;

        private readonly IToolSelectionClient _toolSelectionClient;

        private readonly ILocalFilePathHandler _localFilePathHandler;

        private readonly IWorkflowAggregator _workflowAggregator;

        private readonly MachineTabPresenter _machineTabPresenter;

        private readonly QueryContext _queryContext;

        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public EditPresenterViewModel(EditJobTabPresenter editJobTabPresenter,
            ToolAssembliesTabPresenter toolAssembliesTabPresenter,
            FeaturesForJobPresenter featuresForJobPresenter,
            MachineTabPresenter machineTabPresenter,
            IToolSelectionClient toolSelectionClient,
            ILocalFilePathHandler localFilePathHandler,
            IWorkflowAggregator workflowAggregator,
            QueryContext queryContext,
            NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _editJobTabPresenter = editJobTabPresenter;
            _toolAssembliesTabPresenter = toolAssembliesTabPresenter;
            _featuresForJobPresenter = featuresForJobPresenter;
            _machineTabPresenter = machineTabPresenter;
            _toolSelectionClient = toolSelectionClient;
            _localFilePathHandler = localFilePathHandler;
            _workflowAggregator = workflowAggregator;
            _queryContext = queryContext;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        /// <summary>
        /// Base Initialize runs first with the navigation model, then the job is stored, because
        /// every SwitchTo method reads _job. The task a SwitchTo method returns is not awaited
        /// here, so Initialize can return before the subview model is built.
        /// </summary>
        internal virtual void Initialize(NavigationBarModel navigation, IJob job, EditJobSubviewType subviewType)
        {
            base.Initialize(navigation);

            _job = job;
            switch (subviewType)
            {
            case EditJobSubviewType.JobInformation:
                SwitchToJobInformation();
                break;
            case EditJobSubviewType.ToolList:
                SwitchToToolList();
                break;
            case EditJobSubviewType.Features:
                SwitchToFeatures();
                break;
            case EditJobSubviewType.Machine:
                SwitchToMachine();
                break;
            case EditJobSubviewType.WorkholdingList:
                SwitchToWorkholdingList();
                break;
            default:
                // Any value outside these five cases, such as an integer cast to the enum, throws
                // after the base initialization and _job have already been set, and no subview is
                // chosen.
                throw new ArgumentOutOfRangeException(nameof(subviewType), subviewType, "Out of range!");
            }
        }

        protected override void OldViewModelClosed(IEditJobSplitViewMainViewModel mainViewModel)
        {
            base.OldViewModelClosed(mainViewModel);
        }

        public JobDetailsViewModel DalViewModel { get; set; }

        _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;

        /// <summary>
        /// Any loading task started by a menu click is awaited first and its exception discarded,
        /// so a failed section load does not stop the view from closing.
        /// </summary>
        public override async Task Close()
        {
            if (LoadingTask != null)
            {
                try
                {
                    await LoadingTask;
                }
                catch (Exception) { }
            }
            await base.Close();
        }


        /// <summary>
        /// Downloads the report for the current job only. The name uses local time as
        /// yyyyMMddHHmmss, 14 digits, and the lowercased enum name as extension, so a Pdf request
        /// gives Report- followed by those digits and .pdf. The file is written under the local
        /// current directory.
        /// </summary>
        public Task<string> DownloadReport(ReportDownloadFileFormat format)
        {
            var curDir = _localFilePathHandler.CurrentDirectory;
            var fileName = $"Report-{DateTime.Now.ToString("yyyyMMddHHmmss")}.{format.ToString().ToLower()}";
            var fullPath = System.IO.Path.Combine(curDir, fileName);
            var dr = new ReportDownloadService();
            var request = new JobReportRequest {FileFormat = format};
            // Turns the callback-based Download into a task: success sets the full path as the
            // result, and failure logs and sets the exception. The TrySet calls do not throw if
            // the task is already finished.
            var completionSource = new TaskCompletionSource<string>();
            dr.Download(_toolSelectionClient, _workflowAggregator.ApplicationSettings, _workflowAggregator.Configuration.AppIdentity.PrivateLabel,
                new System.Collections.Generic.List<long> {_job.Info.Id}
                , request, fullPath, () =>
                {
                    completionSource.TrySetResult(fullPath);
                }, (ex) =>
                {
                    Logger.Log.Info("Error during downloading report {0}", ex);
                    completionSource.TrySetException(ex);
                });
            return completionSource.Task;
        }

        private ExportShellViewModel ExportJobShellViewModel
        {
            get
            {
                _exportJobController = _exportJobController ??
                                       _workflowAggregator.Container.Resolve<ExportJobController>();
                return _exportJobController.ShellViewModel;
            }
        }

        private ExportJobController _exportJobController;

        /// <summary>
        /// Returns at once when job information is already the main view, so a repeated request
        /// does not rebuild it. The other SwitchTo methods have no such check and rebuild each
        /// time.
        /// </summary>
        internal Task SwitchToJobInformation()
        {
            if (MainViewModelType == typeof(EditJobTabPresenter.Model))
            {
                return TaskHelper.CompletedTask;
            }

            return SetMainViewModel<EditJobTabPresenter.Model>(() => _editJobTabPresenter.CreateModelAsync(_job));
        }

        /// <summary>
        /// The presenter gets a callback that calls this method again, so the tool list can be
        /// rebuilt through the same SetMainViewModel path.
        /// </summary>
        public Task SwitchToToolList()
        {
            return SetMainViewModel<ToolAssemblySummaryMobileViewModel>(() =>
                _toolAssembliesTabPresenter.CreateToolAssembliesModelAsync(_job, () => SwitchToToolList()));
        }

        /// <summary>
        /// Same pattern as SwitchToToolList, but for workholding assemblies; the callback rebuilds
        /// the workholding list.
        /// </summary>
        private Task SwitchToWorkholdingList()
        {
            return
                SetMainViewModel<WorkholdingAssemblySummaryMobileViewModel>(
                    () =>
                        _toolAssembliesTabPresenter.CreateWorkholdingAssembliesModelAsync(_job,
                            () => SwitchToWorkholdingList()));
        }

        private void ChangeNavigationToExport()
        {
            _workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce();
            _job.SetPointerToSelf();
            _workflowAggregator.PresentationController._disableScreenSwitching = null;

            _job.CurrentNavigationHistory.AddHistoryPage(new DummyHistoryPage(Resource.ExportJob), false);
            var navigation = _navigationBarModelProducer.GenerateNavigation(_job);
            EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(this, navigation));
        }

        /// <summary>
        /// Builds the features model from the stored job; like SwitchToMachine below, it runs
        /// whether or not that view is already shown.
        /// </summary>
        public Task SwitchToFeatures()
        {
            return SetMainViewModel<FeaturesForJobPresenter.Model>(() => _featuresForJobPresenter.CreateModelAsync(_job));
        }

        internal Task SwitchToMachine()
        {
            return SetMainViewModel<MachineTabPresenter.Model>(() => _machineTabPresenter.CreateModelAsync(_job));
        }

        public string ExportWaitMessage => Resource.ExportingJobWaitMessage;

    }

}
