/*
 * Coordinates the client's job screens: opening, editing, copying, saving, sending and closing
 * jobs, and changing the visible pane when the user's job navigation pointer moves. The
 * pointer-change methods dispatch on the pointer's runtime type to private Show methods. Those
 * methods build or reuse one job-details view model and pass it, with the pane to show, to the
 * view-changing delegate. Opening a job passes a brand check, a template-job prompt and a
 * workgroup lock before EditJob is queued on the dispatcher. The current user, session and job
 * come from the application context, and the lazily built view models are kept in fields.
 */
#region Imports

using MiviNor.Client.ImageResources;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class JobController : IJobNotification, IDataChangeNotification, IUiState, IJobActions
    {
        #region Fields

        private readonly CompositionContainer _container;
        /// <summary>
        /// Receives a view model and the pane to show; Show methods call it to swap what the job
        /// area displays.
        /// </summary>
        private readonly Action<INotifyPropertyChanged, JobDisplayParams> _changeViewModel;
        private readonly IActivity _activity;
        /// <summary>
        /// Built on first use by InitializeJobDetails and reused after that; OnSwitchBrand replaces
        /// it with a new instance.
        /// </summary>
        private JobDetailsViewModel _jobDetailsViewModel;
        /// <summary>
        /// Created by the first ShowJobs call and reused on later calls, so the job management
        /// screen keeps its state between visits.
        /// </summary>
        private JobManagementViewModel _jobMagementViewModel;
        private readonly IDispatcherContext _dispatcherContext;
        private IWorkpieceMaterialService _materialService;
        private readonly NcMachineController _machineController;
        private readonly IApplicationContext _context;

        #endregion

        #region Properties
        /// <summary>
        /// Always false for this controller, whatever job is current.
        /// </summary>
        public bool CanReturnToJob
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Starts false and becomes true once tools, workholding or an edited job is shown; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool CanCloseCurrentJob { get; private set; }

        public bool CanUseFilters
        {
            get { return false; }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// The delegate arrives typed with an object parameter and is stored in a field typed with
        /// JobDisplayParams; delegate contravariance allows this assignment.
        /// </summary>
        public JobController(IApplicationContext context, CompositionContainer container,
            Action<INotifyPropertyChanged, object> changeViewModel, NcMachineController machineController)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
            _container = container;
            _changeViewModel = changeViewModel;
            _machineController = machineController;
            _dispatcherContext = _context.Get<IDispatcherContext>();
            CanCloseCurrentJob = false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing without a current job. Otherwise it shows the Tools pane and clears the
        /// current tool assembly so that no assembly stays selected, then syncs the breadcrumb
        /// history when the job asks for it.
        /// </summary>
        private void ShowJobToolAssemblies()
        {
            if (_context.GetCurrentJob() == null)
                return;
            InitializeJobDetails();
            _context.GetCurrentJob().CurrentToolAssembly = null;
            CanCloseCurrentJob = true;
            _changeViewModel(_jobDetailsViewModel, new JobDisplayParams(JobDetailsPane.Tools));
            if (_context.GetCurrentJob().UpdateHistoryNavigation)
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().JobCollectionPointer.CurrentNavigationHistory);
        }

        /// <summary>
        /// Same sequence as ShowJobToolAssemblies but opens the Workholding pane; it also clears
        /// CurrentToolAssembly.
        /// </summary>
        private void ShowWorkholdingAssemblies()
        {
            if (_context.GetCurrentJob() == null)
                return;
            InitializeJobDetails();
            _context.GetCurrentJob().CurrentToolAssembly = null;
            CanCloseCurrentJob = true;
            _changeViewModel(_jobDetailsViewModel, new JobDisplayParams(JobDetailsPane.Workholding));
            if (_context.GetCurrentJob().UpdateHistoryNavigation)
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().JobCollectionPointer.CurrentNavigationHistory);
        }

        /// <summary>
        /// Marks the job menu as active on every call, but creates the details view model only
        /// once, together with the material service it needs.
        /// </summary>
        private void InitializeJobDetails()
        {
            _activity.TaskMenuBar.SetActiveJobMenu();

            if (_jobDetailsViewModel != null) return;
            _materialService = _context.Get<IWorkpieceMaterialService>();
            _jobDetailsViewModel = new JobDetailsViewModel(_context, _materialService, _machineController);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns early when there is no session, or when a saved job is current. A temporary
        /// current job is kept unless createNewIfTempJob is set. With no current job at all, a new
        /// temporary job is always added and made current.
        /// </summary>
        public void CreateTempAndMakeCurrentJobIfNoJob(bool createNewIfTempJob)
        {
            var session = _context.GetSession();

            if (session == null)
                return;

            // An Id of 0 counts as no saved job, and a temporary job replaces it when the flag is set.
            if (session.Info.User.CurrentJob != null &&
                (session.Info.User.CurrentJob.Info.Id != 0 || !createNewIfTempJob))
                return;

            _context.GetUser().CurrentJob = _context.GetUser().AddTempJob();

        }

        public IJob CopyJob(IJob job)
        {
            // Copies by way of the job's Info, so SaveJob runs first (see CopyJobCore).
            return CopyJobCore(job.Info);
        }

        /// <summary>
        /// A wait indicator is queued before any checks, so every early exit queues a matching
        /// HideWait. If another job is current and the user cancels the template-job prompt, the
        /// open stops.
        /// </summary>
        public void OnOpenJob(IJob job, JobDetailsPane tabToOpen = JobDetailsPane.Information)
        {
            if (job == null)
                return;

            var dispatcher = _context.Get<IDispatcherContext>();
            dispatcher.BeginInvoke(
                () => _activity.ApplicationActions.ShowWait(ClientLocalizableResources.Resource.LoadingJob));

            if (!IsSelectedJobEditable(job))
            {
                dispatcher.BeginInvoke(() => _activity.ApplicationActions.HideWait());
                return;
            }

            var currentJob = _context.GetCurrentJob();
            if (currentJob != null && currentJob != job && !_activity.JobActions.CheckForIndustrialSolutionTemplateJob(currentJob))
            {
                dispatcher.BeginInvoke(() => _activity.ApplicationActions.HideWait());
                return;
            }

            // For a shared job in a workgroup, a lock is requested unless this job is already
            // current and already holds lock info. When the lock succeeds and a different shared
            // job was current, that job is unlocked and cleared, so the user keeps at most one
            // shared lock this way.
            var workgroupDataProvider = _context.GetProvider<IWorkgroupDataProvider>();
            _activity.UserAccountActions.GetUserWorkGroup();
            var user = _context.GetUser();
            ICollaborationServiceResult lockResult = null;
            if (user.WorkgroupId != null)
            {
                if (job.Info.IsShared == true)
                {
                    if (job != user.CurrentJob || job.Info.LockInfo == null)
                    {
                        lockResult = workgroupDataProvider.LockJob(job.Info.Id);

                        if (lockResult.CollaborationOperationResult ==
                            CollaborationOperationResult.CollaborationSuccess
                            && user.CurrentJob != null && user.CurrentJob.Info.IsShared == true && job != user.CurrentJob)
                        {
                            workgroupDataProvider.UnLockJob(user.CurrentJob.Info.Id);
                            user.CurrentJob = null;
                        }
                    }
                }
            }

            // lockResult stays null when no lock was requested, which counts as success. A failed
            // lock shows the workgroup error and returns to job management instead of editing.
            if (lockResult != null &&
                lockResult.CollaborationOperationResult != CollaborationOperationResult.CollaborationSuccess)
            {
                dispatcher.BeginInvoke(false, () =>
                {
                    ShowWorkgroupResultError(lockResult);
                    _activity.ApplicationActions.HideWait();
                    ShowJobManagement();
                });
            }
            else if (lockResult == null ||
                     lockResult.CollaborationOperationResult == CollaborationOperationResult.CollaborationSuccess)
            {
                dispatcher.BeginInvoke(false, () => EditJob(job, tabToOpen));
            }
        }

        /// <summary>
        /// Only non-shared jobs go through the version check; an incompatible version hides the
        /// wait and stops. The cached purchasing account is dropped for the job that was current
        /// before the switch.
        /// </summary>
        public void EditJob(IJob job, JobDetailsPane tabToOpen = JobDetailsPane.Information)
        {
            if (job == null)
                return;

            if (job.Info.IsShared != true && !_activity.ApplicationActions.CheckIfVersionCompatibleAndInstallNewVersion(Resource.JobOpenNewVersionNeeded, job.Info.CompatibilityVersion))
            {
                _activity.ApplicationActions.HideWait();
                return;
            }

            job.CurrentToolAssembly = null;
            CanCloseCurrentJob = true;
            RemoveCachedPurchasingAccount(_context.GetCurrentJob());
            _activity.ApplicationActions.ShowWait(Resource.LoadingJob);

            // The Tools pane sets the job as current itself before editing its tool assemblies;
            // other panes leave that to StartEditingJob.
            if (tabToOpen == JobDetailsPane.Tools)
            {
                _context.GetUser().CurrentJob = job;
                _context.GetUser().JobCollectionPointer.StartEditingJobToolAssemblies(job);
            }
            else
            {
                _context.GetUser().JobCollectionPointer.StartEditingJob(job);
            }
        }

        public void CurrentAssemblyChangedNotification(IToolAssembly toolAssembly)
        {
        }

        /// <summary>
        /// A null pointer only clears the breadcrumb navigation, and only when the current job asks
        /// for history updates. Other pointer types select a pane, and a pointer of any other type
        /// does nothing.
        /// </summary>
        public void JobPointerChangedNotification(object pointer)
        {
            if (pointer == null)
            {
                if (_context.GetCurrentJob()?.UpdateHistoryNavigation ?? false)
                    _activity.ControllerView.UpdateNavigation(null);
            }
            else
                switch (pointer)
                {
                    case IJob _:
                        ShowJobInformation(pointer as IJob);
                        break;
                    case IToolAssemblyCollection _:
                        ShowJobToolAssemblies();
                        break;
                    case IWorkholdingAssemblyCollection _:
                        ShowWorkholdingAssemblies();
                        break;
                    case IFeatureCollection _:
                        ShowJobFeatures();
                        break;
                }
        }

        /// <summary>
        /// Handles the same types as JobPointerChangedNotification, plus the job collection (job
        /// management) and a machine being added. The switch takes the first matching case, so an
        /// object implementing several of these interfaces goes to the earliest one.
        /// </summary>
        public void JobCollectionPointerChangeNotification(object pointer)
        {
            if (pointer == null)
            {
                if (_context.GetCurrentJob()?.UpdateHistoryNavigation??false)
                    _activity.ControllerView.UpdateNavigation(null);
            }
            else
                switch (pointer)
                {
                    case IJobCollection _:
                        ShowJobs();
                        break;
                    case IJob _:
                        ShowJobInformation((IJob)pointer);
                        break;
                    case IToolAssemblyCollection _:
                        ShowJobToolAssemblies();
                        break;
                    case IWorkholdingAssemblyCollection _:
                        ShowWorkholdingAssemblies();
                        break;
                    case IFeatureCollection _:
                        ShowJobFeatures();
                        break;
                    case INcMachineExt _:
                        ShowAddNewMachine((INcMachineExt)pointer);
                        break;
                }
        }

        /// <summary>
        /// Registers this controller as the activity's UI state. Unlike the other Show methods it
        /// skips the view swap when no delegate was supplied and does not check for a null job.
        /// </summary>
        private void ShowJobInformation(IJob job)
        {
            _activity.UiState = this;
            if (_changeViewModel != null)
            {
                InitializeJobDetails();
                _changeViewModel(_jobDetailsViewModel, new JobDisplayParams(JobDetailsPane.Information));
            }

            if (job.UpdateHistoryNavigation)
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().JobCollectionPointer.CurrentNavigationHistory);
        }

        /// <summary>
        /// The job argument is not read; the tool pane of the current job is shown.
        /// </summary>
        public void ShowIndustrialSolutionTemplateJob(IJob job)
        {
            ShowJobToolAssemblies();
        }

        /// <summary>
        /// Returns true to mean the caller may leave the job. Jobs that are null or not templates
        /// pass without a prompt. Cancel returns false. Yes keeps the job as an ordinary job. No
        /// deletes it, and any other result also returns true.
        /// </summary>
        public bool CheckForIndustrialSolutionTemplateJob(IJob job)
        {
            if (job == null || !job.IsIndustrySolutionTemplateJob)
                return true;

            var messageBoxService = _context.GetExportedService<IMessageBox>();

            switch (messageBoxService.Show(
                Resource.TemplateJobLeaveWarning, Resource.SearchByIndustry,
                MessageBoxButton.YesNoCancel, MessageBoxImage.Warning))
            {
                case MessageBoxResult.Cancel:
                    return false;
                case MessageBoxResult.Yes:
                    job.IsIndustrySolutionTemplateJob = false;
                    break;
                case MessageBoxResult.No:
                    _context.GetUser().DeleteJob(job.Info);
                    break;
            }

            return true;
        }

        /// <summary>
        /// A purged job is recovered before it is updated. The update looks up the user's job by
        /// Id: SingleOrDefault passes null when no job matches and throws when two jobs share the
        /// Id.
        /// </summary>
        public void SaveJob(IJobInfoExtended jobInfoExtended)
        {
            var user = _context.GetUser();

            if (user.IsPurgedJob(jobInfoExtended))
                user.RecoverJob(jobInfoExtended);
            user.UpdateJob(
                user.Jobs.SingleOrDefault(job => job.Info.Id == jobInfoExtended.Id),
                jobInfoExtended);
        }

        /// <summary>
        /// MC-app private labels skip the brand check. Otherwise every brand on the job must appear
        /// in the configured brand list, and a job without brands is editable. Example: job brands
        /// {A, B} with available {A}: A matches and the loop continues, B fails and breaks, so the
        /// result is false.
        /// </summary>
        private bool IsSelectedJobEditable(IJob job)
        {
            var privateLabel = _context.GetApplicationConfiguration().AppIdentity.PrivateLabel;

            if (privateLabel.IsMcApp())
                return true;

            var isJobEditable = false;

            if (job.Info.Brands == null || job.Info.Brands.Count == 0)
                isJobEditable = true;
            else
            {
                var availableBrands =
                    _context.GetApplicationConfiguration().BrandList;

                foreach (var jobBrand in job.Info.Brands)
                {
                    if (availableBrands.Any(availableBrand => availableBrand == jobBrand))
                    {
                        isJobEditable = true;
                        continue;
                    }

                    isJobEditable = false;
                    break;
                }

                // The warning dialog is queued on the dispatcher, so this method returns false
                // before the dialog appears.
                if (!isJobEditable)
                {
                    var dispatcher = _context.Get<IDispatcherContext>();
                    dispatcher.BeginInvoke(() =>
                    {
                        var notificationMmessageViewModel = new NotificationWithLinkViewModel(
                            Resource.CatalogNotLoadedWarning,
                            Resource.IssueWithJobOpen,
                            Resource.RentaFen,
                            "http://production.example/getapp");

                        var windowPopupService = _context.Get<IWindowPopupService>();

                        windowPopupService.ShowDialog(notificationMmessageViewModel);
                    });
                }
            }


            return isJobEditable;
        }

        /// <summary>
        /// Saving first means the copy is taken from the updated stored job rather than a stale
        /// one.
        /// </summary>
        private IJob CopyJobCore(IJobInfoExtended jobInfoExtended)
        {
            var user = _context.GetUser();

            SaveJob(jobInfoExtended);
            return user.CopyJob(
                user.Jobs.SingleOrDefault(job => job.Info.Id == jobInfoExtended.Id));
        }

        public void ShowJobManagement()
        {
            _context.GetUser().StartJobManagement();
        }

        /// <summary>
        /// A guest is asked to sign in and stays on the current screen if still a guest afterwards.
        /// When no account actions exist, a guest continues to job management without a prompt.
        /// </summary>
        private void ShowJobs()
        {
            var session = _context.GetSession();
            if (session == null)
                return;

            if (_context.GetUser().IsGuest)
            {
                if (_activity.UserAccountActions != null)
                {
                    _activity.UserAccountActions.SignIn(false);
                    if (_context.GetUser().IsGuest)
                        return;
                }
            }

            // With a current job, its selected tool assembly is cleared and history updates are
            // switched back on. Without one, the title's job is cleared.
            if (_context.GetCurrentJob() != null)
            {
                _context.GetCurrentJob().CurrentToolAssembly = null;
                _context.GetCurrentJob().UpdateHistoryNavigation = true;
            }
            else
            {
                _activity.TitleActions.Job = null;
            }

            if (_jobMagementViewModel == null)
            {
                _jobMagementViewModel = new JobManagementViewModel(_context);
            }

            _activity.ApplicationActions.SetNavigationVisibility(false);
            _activity.ApplicationActions.UpdateActivityHeaderText(Resource.JobWelcomePageTitle);
            _activity.TaskMenuBar.SetActiveJobMenu();
            _activity.ApplicationActions.ChangeActivityAreaViewModel(_jobMagementViewModel);
        }

        /// <summary>
        /// Removes the job's entry from the session cache keyed by job Id. Any exception, such as a
        /// null session or job, is caught and ignored, so callers can pass a missing job.
        /// </summary>
        private void RemoveCachedPurchasingAccount(IJob currentJob)
        {
            try
            {
                var session = _context.GetSession();
                session.CustomToolJobToPurchasingAccountDictionary.TryRemove(currentJob.Info.Id, out ICachedPurchasingAccountInfo _);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Does nothing without a session, or when the user cancels the template-job prompt.
        /// Otherwise it releases a shared job's lock, drops its cached purchasing account, clears
        /// the current job and returns to job management.
        /// </summary>
        public void CloseCurrentJob()
        {
            if (_context.GetSession() != null)
            {
                var currentJob = _context.GetCurrentJob();

                if (!_activity.JobActions.CheckForIndustrialSolutionTemplateJob(currentJob))
                    return;

                if (currentJob?.Info.IsShared == true)
                {
                    _context.GetProvider<IWorkgroupDataProvider>().UnLockJob(currentJob.Info.Id);
                }
                RemoveCachedPurchasingAccount(currentJob);
                _context.GetUser().CurrentJob = null;
                _activity.TaskMenuBar.HideShoppingCartMenu();
                ShowJobManagement();
            }
        }

        /// <summary>
        /// A null result shows nothing. Each collaboration result maps to a localized message shown
        /// in one notification.
        /// </summary>
        public void ShowWorkgroupResultError(ICollaborationServiceResult opResult, string newVersionRequiredMessage = null)
        {
            if (opResult == null) return;
            string errorMessage;
            switch (opResult.CollaborationOperationResult)
            {
                // In dev/beta server mode a development-specific notice replaces the prompt.
                // Elsewhere, confirming installs the new version and shows no notification, while
                // declining falls through to the version message notification.
                case CollaborationOperationResult.UpdateRequired:
                    errorMessage = newVersionRequiredMessage ?? Resource.JobOpenNewVersionNeeded;
                    var applicationConfiguration = _context.GetApplicationConfiguration();

                    if (applicationConfiguration.ConnectToServerType == ServerType.DevBetaMode)
                    {
                        MessageHelper.ShowNotification(
                            Resource.Collaboration,
                            Resource.JobOpenNewVersionNeededDevelopment, StaticImageResource.MyGroupIcon);

                        return;
                    }
                    
                    if (MessageHelper.ConfirmUserRequest(errorMessage, Resource.Collaboration))
                    {
                        _activity.UserAccountActions.DownloadInstallApplication();
                        return;
                    }

                    break;
                case CollaborationOperationResult.CollaborationFail:
                case CollaborationOperationResult.UnknownError:
                    errorMessage = Resource.UnknownError;
                    break;
                case CollaborationOperationResult.JobWasNotShared:
                case CollaborationOperationResult.JobWasNotSharedWithUser:
                    errorMessage = Resource.JobNotShared;
                    break;
                // Names the lock holder when lock details came back, else uses the generic locked
                // text; the order case below works the same way.
                case CollaborationOperationResult.JobAlreadyLocked:
                case CollaborationOperationResult.JobAlreadyLockedByUser:
                    errorMessage = opResult.LockInfo != null
                        ? string.Format(Resource.JobAlreadyLockedShowUserName, opResult.LockInfo.LockedBy.DisplayName)
                        : Resource.JobAlreadyLocked;
                    break;
                case CollaborationOperationResult.UserNotAuthorized:
                    errorMessage = Resource.NotAuthorized;
                    break;
                case CollaborationOperationResult.UserNotInWorkGroup:
                    errorMessage = Resource.UserNotInWorkgroup;
                    break;
                case CollaborationOperationResult.OrderWasNotShared:
                    errorMessage = Resource.OrderNotShared;
                    break;
                case CollaborationOperationResult.OrderAlreadyLocked:
                    errorMessage = opResult.LockInfo != null
                        ? string.Format(Resource.OrderAlreadyLockedShowUserName, opResult.LockInfo.LockedBy.DisplayName)
                        : Resource.OrderAlreadyLocked;
                    break;
                default:
                    errorMessage = Resource.UnknownError;
                    break;
            }

            MessageHelper.ShowNotification(
               Resource.Collaboration,
               errorMessage, StaticImageResource.MyGroupIcon);
        }

        /// <summary>
        /// Saves the job before sending. An exception whose message parses as a JobOperationResult
        /// name becomes that result; any other exception becomes FailedToSendJob. Either way it is
        /// wrapped as a one-item result list, so callers get a result instead of an exception.
        /// </summary>
        public ISendOperationResults SendJob(List<string> emailAddressesList, string emailMessage,
            bool includeJobThread, object entityToSend)
        {
            var request = new SendJobRequest
            {
                EmailAddressesList = emailAddressesList,
                EmailUserMessage = emailMessage,
                JobInfo = entityToSend as IJobInfoExtended,
                IncludeJobThread = includeJobThread
            };

            SaveJob(request.JobInfo);
            try
            {
                var result = _context.GetUser().SendJob(request);
                return DataHelpers.ConvertToOperationResults(result);
            }
            catch (Exception ex)
            {
                if (!Enum.TryParse(ex.Message, out JobOperationResult operationResult))
                    operationResult = JobOperationResult.FailedToSendJob;
                var failResult = new SendJobResult() { JobOperationResult = operationResult };
                return DataHelpers.ConvertToOperationResults(new List<ISendJobResult>() { failResult });
            }
            
        }

      
        /// <summary>
        /// Runs on the dispatcher because it builds and shows a window. The copy-to option is
        /// visible only when the job already has send messages and configuration enables it.
        /// SendJob is handed to the view model as its send callback.
        /// </summary>
        public void SendJob(IJob job, Action onJobSent = null)
        {
            _dispatcherContext.Invoke(() =>
            {
                var isSendCopyToVisible = job.Info.SendJobMessages.AnyOpt() && _context.GetApplicationConfiguration().EnableSendCopyTo;
                var sendJobDialog =
             _container.GetExportedValue<ISendEntityView>();

                var sendJobViewModel = new SendEntityViewModel(_context, sendJobDialog, SendJob,
                    job.Info, Resource.SendCopyTo, isSendCopyToVisible, true, onJobSent
                );
           
                sendJobViewModel.ShowWindow();
            });
        }

        /// <summary>
        /// Always rebuilds the details view model, unlike InitializeJobDetails, so it picks up the
        /// material service for the new brand.
        /// </summary>
        public void OnSwitchBrand(ClientBrandingItem brand)
        {
            _materialService = _context.Get<IWorkpieceMaterialService>();
            _jobDetailsViewModel = new JobDetailsViewModel(_context, _materialService, _machineController);
        }

        private void ShowJobFeatures()
        {
            if (_context.GetCurrentJob() == null)
                return;
            InitializeJobDetails();
            _changeViewModel(_jobDetailsViewModel, new JobDisplayParams(JobDetailsPane.Features));
            if (_context.GetCurrentJob().UpdateHistoryNavigation)
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().JobCollectionPointer.CurrentNavigationHistory);
        }

        /// <summary>
        /// Does nothing without a current job. After showing the machine editor it subscribes to
        /// the breadcrumb's going-backward event, so leaving the editor can apply the new machine.
        /// </summary>
        private void ShowAddNewMachine(INcMachineExt newMachineExt)
        {
            if (_context.GetCurrentJob() == null)
                return;
            var imageCacheService = _context.Get<IImageCacheService>();
            INcMachineService ncMachineService =
                new NcMachineService(_context.GetProvider<IMachinesDataProvider>());

            var addOrEditMachineViewModel = new AddOrEditMachineViewModel(_context,
                newMachineExt, ncMachineService, imageCacheService);

            _activity.ApplicationActions.ChangeActivityAreaViewModel(addOrEditMachineViewModel);

            if (_context.GetCurrentJob().UpdateHistoryNavigation)
                _activity.ControllerView.UpdateNavigation(
                    _context.GetUser().JobCollectionPointer.CurrentNavigationHistory);
            _context.GetUser().JobCollectionPointer.CurrentNavigationHistory.BreadCrumbGoingBackwardEvent +=
                BeforeReturnFromAddNewMachine;
        }

        /// <summary>
        /// Unsubscribes itself first, so it runs at most once for each time the editor is shown. If
        /// the screen being left holds a machine, the current job's machine is unset and then
        /// replaced with it.
        /// </summary>
        private void BeforeReturnFromAddNewMachine(object currentCursor, object newWouldBeCursor,
            CancelEventArgs args)
        {
            _context.GetUser().JobCollectionPointer.CurrentNavigationHistory.BreadCrumbGoingBackwardEvent -=
                BeforeReturnFromAddNewMachine;
            var newMachineExt = currentCursor as INcMachineExt;

            if (newMachineExt?.Machine == null)
                return;

            _context.GetCurrentJob().UnsetCurrentNcMachine();
            _context.GetCurrentJob().SetCurrentNcMachine(newMachineExt.Machine);
        }

        /// <summary>
        /// Returns null when there is no job, no workgroup provider, or the job is not shared;
        /// callers treat null as no lock attempted.
        /// </summary>
        public ICollaborationServiceResult LockJob(IJob job)
        {
            if (job == null)
            {
                return null;
            }

            var workgroupDataProvider = _context.GetProvider<IWorkgroupDataProvider>();

            if (workgroupDataProvider != null && job.Info.IsShared == true)
            {
               return workgroupDataProvider.LockJob(job.Info.Id);
            }

            return null;
        }

        /// <summary>
        /// Has no effect before the details view model has been built.
        /// </summary>
        public void RefreshJobDetails()
        {
            if (_jobDetailsViewModel != null)
            {
                _jobDetailsViewModel.RefreshJobInformationViewModel();
            }
        }
        #endregion
    }
}
