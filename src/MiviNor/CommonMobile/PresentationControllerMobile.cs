/*
 * Mobile presentation controller built on the shared PresentationController: when the active view
 * model changes, it does enter/leave bookkeeping and then queues, on the UI thread, the workflow
 * aggregator call that shows the screen for that view-model type. The aggregator is resolved from
 * the composition container on first use and then cached. DisableScreenSwitching stores a single
 * suppression record. Every view-model change consumes it in a finally block, and it ends after
 * its count of changes or once its task has finished. Login success is exposed as a task that
 * ResetLoginSucceededTask must create first. Login failures behind a proxy either retry with
 * default credentials or prompt for proxy credentials before restarting the workflow.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Net;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using TinyMessenger;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Mobile.CommonPCL.Interfaces;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Presenters.IndustrySolutions;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.View_Models.IndustrySolution;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.MyShop;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Services.Remote;
using MiviNor.Enumerations.Enum;
using WebRequest = System.Net.WebRequest;

namespace MiviNor.CommonMobile
{
    public class PresentationControllerMobile : PresentationController
    {
        /// <summary>
        /// Kept so the aggregator can be looked up lazily; the constructor can run before the
        /// container holds an IWorkflowAggregator export.
        /// </summary>
        private CompositionContainer _container;
        private readonly ITinyMessengerHub _hub;
        private IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Null until ResetLoginSucceededTask runs; LoginSucceeded() and LoginSucceededTask
        /// dereference it directly, so the reset must come first.
        /// </summary>
        private TaskCompletionSource<bool> _loginSucceededTaskCompletionSource;
        /// <summary>
        /// The active suppression, or null when every view-model change may switch screens;
        /// DisableScreenSwitching replaces it and the finally block in OnActiveViewModelChanged
        /// clears it.
        /// </summary>
        public DisableScreenSwitchingStructure _disableScreenSwitching;
        /// <summary>
        /// When false, view-model changes still do enter/leave and the ActiveViewModel update, but
        /// no aggregator show call is queued.
        /// </summary>
        public bool EnableScreenSwitchingOnViewModelChange { get; set; }
        /// <summary>
        /// Picks BeginInvokeOnUIThread (queued) or InvokeOnUIThread for the start screen when a
        /// WelcomePageViewModel becomes active.
        /// </summary>
        public bool ShowStartScreenAsynchronously { get; set; }
        /// <summary>
        /// Resolved on first access and cached, so the container must export IWorkflowAggregator by
        /// then.
        /// </summary>
        private IWorkflowAggregator WorkflowAggregator => _workflowAggregator ?? (_workflowAggregator = _container.GetExportedValue<IWorkflowAggregator>());
        /// <summary>
        /// Completing the previous source with false releases anyone still awaiting an earlier
        /// login attempt before a fresh, uncompleted source takes its place.
        /// </summary>
        public void ResetLoginSucceededTask()
        {
            _loginSucceededTaskCompletionSource?.TrySetResult(false);
            _loginSucceededTaskCompletionSource = new TaskCompletionSource<bool>();
        }
        /// <summary>
        /// A caller holding the task from before a reset sees false; only the current source is
        /// completed with true.
        /// </summary>
        public Task<bool> LoginSucceededTask => _loginSucceededTaskCompletionSource.Task;

        /// <summary>
        /// Base handling runs first, so awaiters resume only after it finishes. TrySetResult
        /// ignores repeat calls once the task has completed, including one completed with false by
        /// a reset.
        /// </summary>
        public override void LoginSucceeded()
        {
            base.LoginSucceeded();
            
            _loginSucceededTaskCompletionSource.TrySetResult(true);
        }

        /// <summary>
        /// Every sign-in, impersonation and its end comes here with the session that now holds;
        /// listeners (the image loader's session header) learn of the new session id first.
        /// </summary>
        public override void LoginSucceeded(ISession session, bool reSignIn, bool redirectHome, bool registerWithNotificationManagerNeeded = true)
        {
            _hub.Publish(new SessionChangedEvent(this, session.Info.SessionId));
            base.LoginSucceeded(session, reSignIn, redirectHome, registerWithNotificationManagerNeeded);
        }

        /// <summary>
        /// The hub carries SessionChangedEvent and DalScreenChangedEvent. The container is only
        /// used to resolve the aggregator lazily.
        /// </summary>
        public PresentationControllerMobile(IApplicationContext context,
            CompositionContainer container, MainWindowViewModel mainViewModel, ITinyMessengerHub hub)
            : base(context, container, mainViewModel)
        {
            _container = container;
            _hub = hub;
        }

        /// <summary>
        /// Suppression record: the function decides, per change, whether showing the new screen is
        /// skipped; Times counts the changes it lives for; UntilTaskFinished can end it early.
        /// </summary>
        public class DisableScreenSwitchingStructure
        {
            public Func<INotifyPropertyChanged, object, bool> DisableScreenSwitchingOnViewModelChangeFunction { get; set; }
            public int Times { get; set; }
            public Task UntilTaskFinished { get; set; }
        }

        /// <summary>
        /// Replaces any previous suppression rather than stacking. With times 2 and no task, the
        /// first change drops Times to 1 and the second to 0, which clears it. Every call to
        /// OnActiveViewModelChanged consumes one count, including early returns and changes where
        /// the function returned false.
        /// </summary>
        public void DisableScreenSwitching(Func<INotifyPropertyChanged, object, bool> disableFunction, int times = 1, Task untilTaskFinished = null)
        {
            _disableScreenSwitching = new DisableScreenSwitchingStructure
            {
                DisableScreenSwitchingOnViewModelChangeFunction = disableFunction,
                Times = times,
                UntilTaskFinished = untilTaskFinished
            };
        }

        public ISession Session => __context.GetSession();
 
        /// <summary>
        /// Feeds the current ActiveViewModel back into view-model change handling through the base
        /// class's parameterless overload.
        /// </summary>
        public void RetryActiveViewModel()
        {
            OnActiveViewModelChanged(ActiveViewModel);
        }

        public override void OnActiveViewModelChanged(INotifyPropertyChanged viewModel, object param, bool doNotHandleLeave = false)
        {
            try
            {
                // Notification view models become active without enter/leave, and they are not
                // offered to the suppression function. The aggregator shows them as a startup
                // exception on a later UI-thread pass.
                var exceptionViewModel = viewModel as NotificationViewModel;
                if (exceptionViewModel != null)
                {
                    ActiveViewModel = exceptionViewModel;

                    TaskHelper.BeginInvokeOnUIThread(() =>
                    {
                        WorkflowAggregator.ShowStartupException(exceptionViewModel);
                    });
                    return;
                }

                // Re-selecting the same instance is only handled specially for these three types.
                // Any other type falls through and is closed and shown again like a new screen.
                if (Equals(ActiveViewModel, viewModel))
                {
                    if (viewModel is JobDetailsViewModel || viewModel is OrdersManagementViewModel || viewModel is MyShopDetailsViewModel)
                    {
                        // update the back button for the title bar: for eample selection of another job template 
                        // on the managemend list screen has no effect on the view model, but must be handled in the the aggregator
                        HandleEnterAndLeave(viewModel, param);

                        // close possbile message center
                        if (WorkflowAggregator.MessagingCenterViewModel != null)
                        {
                            // Completing the popup's close source with true dismisses the message
                            // center; clearing the reference keeps later changes from completing
                            // it again.
                            WorkflowAggregator.MessagingCenterViewModel.DalModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                            WorkflowAggregator.MessagingCenterViewModel = null;
                        }
                        return;
                    }
                }

                // The current screen is closed and the loading flag reset before enter/leave.
                // ShowLoadingsFromDal therefore only lasts until the next view-model change.
                WorkflowAggregator.CloseCurrentViewModel();
                WorkflowAggregator.ShowLoadingsFromDal = false;
                HandleEnterAndLeave(viewModel, param);

                // A suppression function returning true skips every show call below for this
                // change. Enter/leave has already happened, and the finally block still consumes
                // one count.
                if (EnableScreenSwitchingOnViewModelChange && ((_disableScreenSwitching == null) || !_disableScreenSwitching.DisableScreenSwitchingOnViewModelChangeFunction(viewModel, param)))
                {
                    // close possbile message center
                    if (viewModel is AddOrEditMachineViewModel || viewModel is JobDetailsViewModel ||
                        viewModel is OrderDetailsViewModel || viewModel is MyShopDetailsViewModel)
                    {
                        if (WorkflowAggregator.MessagingCenterViewModel != null)
                        {
                            WorkflowAggregator.MessagingCenterViewModel.DalModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                            WorkflowAggregator.MessagingCenterViewModel = null;
                        }
                    }

                    // Each InvokeOnAggregatorIfType call does nothing unless the view model is of
                    // that type. A matching call is only queued, so the screen appears after this
                    // method has returned.
                    InvokeOnAggregatorIfType<AddOrEditMachineViewModel>(viewModel, (a, m) =>
                    {
                        // The machine view model is wrapped in an EditMachineViewModel with a
                        // freshly resolved navigation-bar producer and new screen arguments before
                        // the aggregator shows it.
                        a.CurrentScreenArguments = new MobilePresenters.EditMachineScreenArguments();
                        a.ShowEditMachine(new EditMachineViewModel(a, a.Container.Resolve<INavigationBarModelProducer2>(), m));
                    });
                    if (viewModel is WelcomePageViewModel)
                    {
                        if (ShowStartScreenAsynchronously)
                        {
                            TaskHelper.BeginInvokeOnUIThread(() =>
                            {
                                WorkflowAggregator.ShowStartScreen(false);
                            });
                        }
                        else
                        {
                            TaskHelper.InvokeOnUIThread(() =>
                            {
                                WorkflowAggregator.ShowStartScreen(false);
                            });
                        }
                    }
                    InvokeOnAggregatorIfType<MyToolsLibraryViewModel>(viewModel, (a, m) => a.ShowMyTools(m));
                    InvokeOnAggregatorIfType<MyWorkholdingsViewModel>(viewModel, (a, m) => a.ShowMyWorkholdings(m));

                    // assemblies
                    InvokeOnAggregatorIfType<ToolAssemblyPageViewModel>(viewModel, (a, m) => a.ShowAssemblyView(m));

                    // machining sequences
                    InvokeOnAggregatorIfType<MachiningSequenceGroupsListPageViewModel>(viewModel, (a, m) => a.ShowFeatureSequenceGroups(m.Strategy));
                    InvokeOnAggregatorIfType<MachiningSequencePageViewModel>(viewModel, (a, m) => a.ShowFeatureSequencePage(m));

                    // job management
                    InvokeOnAggregatorIfType<JobManagementViewModel>(viewModel, (a, m) => a.ShowJobListScreen(m));
                    InvokeOnAggregatorIfType<OrdersManagementViewModel>(viewModel, (a, m) => a.ShowOrderManagement(m));
                    InvokeOnAggregatorIfType<MyShopDetailsViewModel>(viewModel, (a, m) => a.ShowMyShop(m));
                    InvokeOnAggregatorIfType<JobDetailsViewModel>(viewModel, (a, m) => a.ShowJobEditScreen(m));
                    InvokeOnAggregatorIfType<IndustrySolutionViewModel>(viewModel, (a, m) =>
                    {
                        // The presenter is resolved from the container on every change; it builds
                        // the tree that the aggregator shows from this view model.
                        var industrySolutionsPresenter = WorkflowAggregator.Container.Resolve<IndustrySolutionsPresenter>();
                        a.ShowTreeScreen(industrySolutionsPresenter.UpdateDataAndCreateTree(m));
                    });
                    InvokeOnAggregatorIfType<IndustrySolutionTemplatesViewModel>(viewModel, (a, m) =>
                    {
                        var industrySolutionsJobTemplatesPresenter = WorkflowAggregator.Container.Resolve<IndustrySolutionsJobTemplatesPresenter>();
                        // The job list is handed the presenter's CreateModelAsync result together
                        // with the LoadingJobTemplates text.
                        a.ShowJobListScreen(industrySolutionsJobTemplatesPresenter.CreateModelAsync(m), Resource.LoadingJobTemplates);
                    });

                    // tools library
                    InvokeOnAggregatorIfType<ToolItemNodeViewModel>(viewModel, (a, m) => { a.ShowScreenFromToolAssemblyCursor(m.GetCurrentAssembly()); });
                    InvokeOnAggregatorIfType<ToolItemArtworkPageViewModel>(viewModel, (a, m) => a.ShowProductView(m));

                    //adapter advisor
                    InvokeOnAggregatorIfType<RankingPropertiesViewModel>(viewModel, (a, m) => a.ShowRankingPropertiesScreen(m));
                    // The adapter advisor view model goes to the same ranking-properties screen as
                    // RankingPropertiesViewModel.
                    InvokeOnAggregatorIfType<AdapterAdvisorViewModel>(viewModel, (a, m) => a.ShowRankingPropertiesScreen(m));
                    InvokeOnAggregatorIfType<AdapterAdvisorResultsViewModel>(viewModel, (a, m) => a.ShowAdapterAdvisorResults(m));
                    InvokeOnAggregatorIfType<ToolItemsByRankViewModel>(viewModel, (a, m) => a.ShowToolItemsByRankScreen(m));


                    // marchining features
                    InvokeOnAggregatorIfType<MachiningFeatureNodeListViewModel>(viewModel, (a, m) => a.ShowFeatureTree(m));
                    InvokeOnAggregatorIfType<MachiningFeaturePageViewModel>(viewModel, (a, m) => a.ShowFeaturePage(m));
                    InvokeOnAggregatorIfType<MachiningSequencesListPageViewModel>(viewModel, (a, m) => a.ShowScreenFromToolAssemblyCursor(m.GetCurrentAssembly()));

                    // shopping cart
                    InvokeOnAggregatorIfType<NoOrderShoppingCartViewModel>(viewModel, (a, m) => a.ShowNoOrderShoppingCart(m));
                    InvokeOnAggregatorIfType<OrderDetailsViewModel>(viewModel, (a, m) => a.ShowShoppingCart(m));
                    InvokeOnAggregatorIfType<ProceedToCheckoutViewModel>(viewModel, (a, m) => a.ShowProceedToCheckout(m));

                    // HandleEnterAndLeave never calls Enter on a UserManagementViewModel, so it is
                    // entered here with the parameter before its preferences screen is queued.
                    var userManagementViewModel = viewModel as UserManagementViewModel;
                    if (userManagementViewModel != null)
                    {
                        userManagementViewModel.Enter(param);
                        //don't remove TasHelper invocation.
                        TaskHelper.BeginInvokeOnUIThread(() => WorkflowAggregator.ShowUserPreferencesScreen(userManagementViewModel));
                    }

                    // quote request
                    InvokeOnAggregatorIfType<RequestQuoteWithoutSoltetorViewModel>(viewModel, (a, m) => a.ShowRequestQuoteWithoutSoltetor(m));

                    // search popup
                    InvokeOnAggregatorIfType<QuickSearchViewModel>(viewModel, (a, m) => a.ShowQuickSearch(m));
                }
            }
            finally
            {
                // Runs on every exit, including the early returns for notifications and
                // re-selected view models, so each call uses up part of the suppression.
                if (_disableScreenSwitching != null)
                {
                    // A supplied task that has completed ends the suppression at once, whatever
                    // count is left; otherwise it is cleared once its count of screen changes is
                    // used up.
                    if (_disableScreenSwitching.UntilTaskFinished != null && _disableScreenSwitching.UntilTaskFinished.IsCompleted)
                        _disableScreenSwitching = null;
                    else if (--_disableScreenSwitching.Times <= 0)
                        _disableScreenSwitching = null; 
                }
            }
        }

        /// <summary>
        /// Resolved on the first navigation update and reused afterwards.
        /// </summary>
        private INavigationBarModelProducer2 _navigationBarModelProducer;
        public override void UpdateNavigation(IHistory<IHistoryPage> history)
        {
            base.UpdateNavigation(history);
            UpdateNavigationCommon(history);
        }
        /// <summary>
        /// The producer is resolved even when history is null. A navigation-bar event is published
        /// only for machine cursors and industry-solution template jobs; other cursors leave the
        /// bar as it was.
        /// </summary>
        private void UpdateNavigationCommon(IHistory<IHistoryPage> history)
        {
            _navigationBarModelProducer = _navigationBarModelProducer ?? WorkflowAggregator.Container.Resolve<INavigationBarModelProducer2>();

            if (history == null)
                return;

            if (history.Cursor is INcMachineExt)
                PublishNavigationChangeEvent(history);
            else if (history.Cursor is IJob && ((IJob) history.Cursor).IsIndustrySolutionTemplateJob)
                PublishNavigationChangeEvent(history);
        }

        public override void RefreshNavigationHistory()
        {
            base.RefreshNavigationHistory();
            // Re-derives the navigation bar from the header's active history after the base
            // refresh.
            UpdateNavigationCommon(__activityHeaderViewModel.ActiveNavigationHistory);
        }

        /// <summary>
        /// One-shot suppression: the function is true only for JobDisplayParams showing the
        /// Information pane. A switch to job information is swallowed, while any other target is
        /// shown normally; either way the single count is used up.
        /// </summary>
        public void DisableScreenSwitchingToJobInfoOnce(Task untilTaskFinished = null)
        {
            Func<INotifyPropertyChanged, object, bool> jobDetailsDisableFunction = (viewModel, param) =>
            {
                var displayParams = param as JobDisplayParams;
                if (displayParams != null && displayParams.JobDetailsPane == JobDetailsPane.Information)
                    return true;
                return false;
            };
            DisableScreenSwitching(jobDetailsDisableFunction, 1, untilTaskFinished);
        }

        private void PublishNavigationChangeEvent(IHistory<IHistoryPage> history)
        {
            // Published asynchronously on EventAggregator.Hub, which is a different hub from the
            // _hub field passed to the constructor.
            var navigationPath = _navigationBarModelProducer.CreateNavigationBarModelFromDal(history);
            EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(this, navigationPath));
        }

        /// <summary>
        /// Exceptions thrown by the action on the UI thread go to Bootstrapper.HandleException
        /// instead of escaping the queued callback.
        /// </summary>
        private void InvokeOnAggregatorIfType<T>(INotifyPropertyChanged viewModel, Action<IWorkflowAggregator, T> action)
            where T : class
        {
            if (viewModel is T)
            {
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    try
                    {
                        action(WorkflowAggregator, (T)viewModel);
                    }
                    catch (Exception ex)
                    {
                        Bootstrapper.HandleException(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Overload for actions that return a task. The task is neither awaited nor observed here,
        /// and no exception handler wraps the call.
        /// </summary>
        private void InvokeOnAggregatorIfType<T>(INotifyPropertyChanged viewModel, Func<IWorkflowAggregator, T, Task> action)
            where T : class
        {
            if (viewModel is T)
            {
                TaskHelper.BeginInvokeOnUIThread(() => { action(WorkflowAggregator, (T)viewModel); });
            }
        }

        /// <summary>
        /// ActiveViewModel is always replaced, even for view models outside the DAL set. Leave,
        /// Enter, the brand flag, the menu bar and DalScreenChangedEvent only happen when
        /// ShouldSetViewModelToDal accepts the new view model.
        /// </summary>
        private void HandleEnterAndLeave(INotifyPropertyChanged viewModel, object param)
        {
            var oldViewModelLeave = ActiveViewModel as IViewEnterOrLeave;
            ActiveViewModel = viewModel;

            if (ShouldSetViewModelToDal(viewModel))
            {
                // The old view model is captured before the swap. The listed types are never told
                // to Leave through this path.
                if (oldViewModelLeave != null
                    && !(oldViewModelLeave is GeneralInformationViewModel)
                    && !(oldViewModelLeave is UserManagementViewModel)
                    && !(oldViewModelLeave is JobDetailsViewModel)
                    && !(oldViewModelLeave is InventoriesViewModel)
                    && !(oldViewModelLeave is AddOrEditMachineViewModel)
                    && !(oldViewModelLeave is PurchasingAccountsViewModel)
                    && !(oldViewModelLeave is MyShopDetailsViewModel))
                {
                    oldViewModelLeave.Leave();
                }

                var newViewModelLeave = viewModel as IViewEnterOrLeave;
                // The listed types are not entered here. UserManagementViewModel is entered in
                // OnActiveViewModelChanged instead.
                if (newViewModelLeave != null
                    && !(newViewModelLeave is UserManagementViewModel)
                    && !(newViewModelLeave is OrderDetailsViewModel)
                    && !(newViewModelLeave is MyToolsLibraryViewModel)
                    && !(newViewModelLeave is MyWorkholdingsViewModel)){
                    
                    newViewModelLeave.Enter(param);
                }

                // Brand selection in the header is available only while the active view model
                // implements IMultiBrandEnabledViewModel.
                __activityHeaderViewModel.SupportsBrandSelection = viewModel is IMultiBrandEnabledViewModel;
                if (viewModel is ToolAssemblyPageViewModel)
                    ((ToolAssemblyPageViewModel)viewModel).GetCurrentAssembly().GetToolTreeRoot(true);

                UpdateMenuBarButtons();
                _hub.Publish(new DalScreenChangedEvent(this, new DalScreenChangedEventArgs()));
            }
        }

        /// <summary>
        /// Set of view-model types that take part in enter/leave. Types shown elsewhere but absent
        /// here, such as AdapterAdvisorViewModel or ProceedToCheckoutViewModel, become active
        /// without Enter, Leave or DalScreenChangedEvent.
        /// </summary>
        private bool ShouldSetViewModelToDal(INotifyPropertyChanged viewModel)
        {
            bool shouldSetViewModelToDal = false;
            if (viewModel is AddOrEditMachineViewModel) shouldSetViewModelToDal = true;
            if (viewModel is UserManagementViewModel) shouldSetViewModelToDal = true;
            if (viewModel is NoOrderShoppingCartViewModel) shouldSetViewModelToDal = true;
            if (viewModel is OrdersManagementViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MyShopDetailsViewModel) shouldSetViewModelToDal = true;
            if (viewModel is QuickSearchViewModel) shouldSetViewModelToDal = true;
            if (viewModel is WelcomePageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is ToolItemArtworkPageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is ToolItemNodeViewModel) shouldSetViewModelToDal = true;
            if (viewModel is JobDetailsViewModel) shouldSetViewModelToDal = true;
            if (viewModel is ToolAssemblyPageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachinesViewModel) shouldSetViewModelToDal = true;
            if (viewModel is JobManagementViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachiningFeatureNodeListViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachiningFeaturePageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachiningSequencePageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachiningSequencesListPageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MachiningSequenceGroupsListPageViewModel) shouldSetViewModelToDal = true;
            if (viewModel is OrderDetailsViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MyToolsLibraryViewModel) shouldSetViewModelToDal = true;
            if (viewModel is MyWorkholdingsViewModel) shouldSetViewModelToDal = true;
            if (viewModel is IndustrySolutionViewModel) shouldSetViewModelToDal = true;
            if (viewModel is IndustrySolutionTemplatesViewModel) shouldSetViewModelToDal = true;
            if (viewModel is RankingPropertiesViewModel) shouldSetViewModelToDal = true;
            if (viewModel is ToolItemsByRankViewModel) shouldSetViewModelToDal = true;

            return shouldSetViewModelToDal;
        }

        /// <summary>
        /// Asks the default proxy which URI it would use for a fixed address. A different result
        /// means requests go through a proxy. A UriFormatException counts as no proxy.
        /// </summary>
        private bool IsUsingProxy
        {
            get
            {
                try
                {
                    var randomUri = new Uri("http://test.proxy.url");
                    var proxyUri = WebRequest.DefaultWebProxy.GetProxy(randomUri);
                    return !string.Equals(proxyUri.AbsoluteUri, randomUri.AbsoluteUri);
                }
                catch (UriFormatException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The loading task comes from a source that is never completed, so loading stays visible
        /// while the base closes and the aggregator restarts the app.
        /// </summary>
        public override void AppRestart()
        {
            WorkflowAggregator.StartLoading(new TaskCompletionSource<bool>().Task);
            base.Close();
            WorkflowAggregator.AppRestart();
        }

        public override void ShowLoadingsFromDal()
        {
            // The aggregator reads this flag; the next view-model change sets it back to false.
            WorkflowAggregator.ShowLoadingsFromDal = true;
        }

        /// <summary>
        /// Loading indicators are switched on before the base switches brand.
        /// </summary>
        public override void OnSwitchBrand(Brand brand)
        {
            ShowLoadingsFromDal();
            base.OnSwitchBrand(brand);
        }

        /// <summary>
        /// First recovery path: behind a proxy that should get credentials, the request credentials
        /// switch to the default network credentials and the stored proxy credentials are cleared.
        /// The workflow is then restarted synchronously on the UI thread without reporting the
        /// failure.
        /// </summary>
        public override void LoginFailedCallback(Exception exception)
        {
            if (IsUsingProxy && MiviNorWebRequest.ShouldApplyProxyCredentials())
            {
                MiviNorWebRequest.NetworkCredential = CredentialCache.DefaultNetworkCredentials;
                UserSettingsConfiguration.Instance.SetProxyCredentials("", "", "");
                TaskHelper.InvokeOnUIThread(() => WorkflowAggregator.Start());
                return;
            }

            // Second recovery path: applies when the exception unwrapped by GetInnermostOrThis is
            // a WebException with ConnectFailure through a client proxy, and proxy authentication
            // is not disabled.
            var webException = exception.GetInnermostOrThis() as WebException;
            if (webException != null && !UserSettingsConfiguration.Instance.DisableProxyAuthentication && 
                new ClientWebServiceExceptionParser(exception).IsUsingClientProxy &&
                webException.Status == WebExceptionStatus.ConnectFailure)
            {
                TaskHelper.InvokeOnUIThread(() =>
                {
                    var randomUri = new Uri("http://test.proxy.url");
                    var proxyAddress = WebRequest.DefaultWebProxy.GetProxy(randomUri);
                    // The credential prompt shows the proxy address in its message. The address is
                    // also kept, so the entered username and password are stored against it.
                    WorkflowAggregator.RequireProxyAuthentication(string.Format(Resource.ProxyAuthRequired,proxyAddress))
                        .ContinueWith(x =>
                        {
                            // A faulted prompt ends handling here, without the base failure
                            // callback or a restart.
                            if (x.IsFaulted)
                                return;

                            // Cancelling the prompt falls back to the base failure handling with
                            // the original exception; otherwise the credentials are saved and
                            // Start is marshalled back onto the UI thread.
                            if (x.Result.Canceled)
                                base.LoginFailedCallback(exception);
                            else
                            {
                                UserSettingsConfiguration.Instance.SetProxyCredentials(proxyAddress.ToString(), x.Result.Username,
                                    x.Result.Password);
                                TaskHelper.InvokeOnUIThread(() => WorkflowAggregator.Start());
                            }
                        });
                });
                return;
            }
            base.LoginFailedCallback(exception);
        }

        public override void ShowTechnicalInformationViewNonModal(string url)
        {
            // The URL is opened through the aggregator rather than in a separate non-modal view.
            WorkflowAggregator.OpenUrl(url);
        }
    }
}
