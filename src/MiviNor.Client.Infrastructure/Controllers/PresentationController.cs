#if DEBUG
#define TRACE
#endif

using System;
using MiviNor.Common.Serialization;
using MiviNor.Client.Infrastructure.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using System.Xml.Linq;

using MiviNor.Client.Infrastructure.Services;

using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Performance;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using MiviNor.Common.Core.Serialization;
using MiviNor.DataContractsInterface;
using System.Waf.Applications;

using Resource = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Client.Infrastructure.ViewModels.Welcome;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.Managers;
using CoreApp = System.Windows.Application;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Enumerations.Mcd;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Enumerations.Enum;
using MiviNor.DataContracts;
using MiviNor.Client.Infrastructure.View_Interfaces.Order;
using MiviNor.Interface.ApplicationData;
using MiviNor.API;
using MiviNor.Client.Infrastructure.Controllers.Helpers;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class PresentationController : ControllerBase, IApplicationActions, IControllerView, IUISerializer
    {
        private readonly CompositionContainer _container;
        private readonly MainWindowViewModel _mainViewModel;
		private NotificationViewModel _notificationViewModel;
        private SearchController _searchController;
        private UserController _userController;
        private readonly JobController _jobController;
        private readonly MyShopController _myShopController;
        private OrderController _orderController;
        private ActivityHeaderViewModel _activityHeaderViewModel;
        private TaskMenuBarController _taskMenuBarController;
        private WelcomeController _welcomeController;
        private readonly ICommand _toggleViewCommand;
        private readonly ICommand _closeCommand;
        private readonly IActivity _activity;
        private readonly NcMachineController _machineController;
        private readonly IApplicationClipboardService _applicationClipboardService;
        private readonly IApplicationContext _context;

        public SearchController __searchController => _searchController;
        public ActivityHeaderViewModel __activityHeaderViewModel => _activityHeaderViewModel;
        public TaskMenuBarController __taskMenuBarController => _taskMenuBarController;
        public MainWindowViewModel __mainViewModel => _mainViewModel;
        public IApplicationContext __context => _context;
        public Task BrandSwitchingTask { get; set; }

        virtual public void ShowLoadingsFromDal() { }
        virtual public void LoginSucceeded() { }

        public bool IgnoreUserSetSidePanelExpandedState { get; set; }
        public event EventHandler SidePanelExpanded;
        public event EventHandler SidePanelCollapsed;

        public static INotifyPropertyChanged ActiveViewModel { get; set; }

        public bool IsSidePanelExpanded()
        {
            return _mainViewModel != null && _mainViewModel.IsSidePanelExpanded;
        }

        public event EventHandler ActivityEnded;

        //property here on presentation controller,
        //whenever someone logs out and creates a new one it will be created again.
        //should mean at all time end user is using the newest context
        public static NotificationManager NotificationManager { get; private set; }

        public PresentationController(IApplicationContext context, CompositionContainer container, MainWindowViewModel mainViewModel)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            if (mainViewModel == null)
                throw new ArgumentNullException("mainViewModel");

            _context = context;

            var configuration = _context.Get<IApplicationConfiguration>();

            ApplicationHelper.OverrideAppConfigConnectToServerTypeIfNeeded(configuration);

            _container = container;
            _mainViewModel = mainViewModel;
            _mainViewModel.Closing += ClosingApplication;
            _mainViewModel.SidePanelExpandedOrCollapsed += OnSidePanelExpandedOrCollapsed;

            _activity = _context.GetControllerActivity();
            _activity.TitleActions = _mainViewModel;
            _activity.ApplicationActions = this;
            _activity.ControllerView = this;

            context.Set<IImageCacheService>(new ImageCacheService(_context.GetApplicationSettings()));

            _machineController = new NcMachineController(context);
            _activity.MachineActions = _machineController;

            _jobController = new JobController(_context, _container, (viewModel, param) => OnActiveViewModelChanged(viewModel, param), _machineController);
            _activity.JobActions = _jobController;
            _myShopController = new MyShopController(_context, (viewModel, param) => OnActiveViewModelChanged(viewModel, param), _machineController);
            _activity.MyShopActions = _myShopController;

            SetupOrderController();

            _activity.InventorySystemActions = new InventorySystemController(_context);

            _activity.WorkGroupActions = new WorkGroupController(context, container);

            _activity.UserNotificationMessageActions = new UserNotificationMessageController(context, container);
            _activity.UserNotificationMessageActions.WorkgroupJoinedEvent += WorkgroupInvitationAccepted;

            AppSerializerCounter.Instance.Enabled = configuration.MeasurePerformance;

            _toggleViewCommand = new DelegateCommand(ToggleView, () => true);

            _closeCommand = new DelegateCommand(Close, () => true);

            _applicationClipboardService = new ApplicationClipboardService();
        }

        public void StartActivity(string waitMessage)
        {
            var mainWindow = _context.GetExportedService<IMainWindowView>();
            StartActivity(waitMessage, mainWindow.GetActivitiesHost());
        }

        public void StartActivity(string waitMessage, FrameworkElement hostingView)
        {
            var activityService = _context.Get<IActivityService>();
            activityService.StartActivity(waitMessage, hostingView);
        }

        public void EndActivity()
        {
            var activityService = _context.Get<IActivityService>();
            activityService.EndActivity();

            if (ActivityEnded != null)
                ActivityEnded(this, EventArgs.Empty);
        }

        public void NavigatingAwayFromView(object data)
        {
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
            var messageController = new MessageController(_context, _container);
            _searchController = _context.Get<SearchController>();
            _searchController.ActiveViewModelChanged += OnActiveViewModelChanged;
            _searchController.ActiveSidePanelChanged += OnActiveSidePanelChanged;
            _searchController.BackgroundActionStarted += OnBackgroundActionStarted;
            _searchController.BackgroundActionCompleted += OnBackgroundActionCompleted;
            _searchController.OnNotificationAvailable += NotificationAvailablehandler;
            _searchController.ExceptionHandler = messageController.ShowException;
            _searchController.SetNavigationVisibility = SetNavigationVisibility;

            _welcomeController = new WelcomeController(_context);
            _activity.WelcomeActions = _welcomeController;

            _taskMenuBarController = _context.Get<TaskMenuBarController>();
            _activity.TaskMenuBar = _taskMenuBarController;
            _taskMenuBarController.Initialize(exceptionHandler);
            _taskMenuBarController.OnReset += ActivityHeaderViewModel_OnReset;
            _searchController.CreateTempAndMakeCurrentJobIfNoJob = _jobController.CreateTempAndMakeCurrentJobIfNoJob;

            _mainViewModel.LeftSideMenuBarArea = _taskMenuBarController.TaskMenuBarViewModel;

            _userController = _context.Get<UserController>();
            _activity.UserManagementActions = _userController;

            var activityHeaderView = _container.GetExportedValue<IActivityHeaderView>();
            var mainWindowView = _container.GetExportedValue<IMainWindowView>();
            _activityHeaderViewModel = new ActivityHeaderViewModel(activityHeaderView, mainWindowView, _activity, _context)
            {
                ToggleViewCommand = _toggleViewCommand
            };

            UpdateActivityHeaderText(Resource.LoggingIn);
            activityHeaderView.BindCommands();
            _mainViewModel.ActivityHeaderArea = _activityHeaderViewModel.View;
            _mainViewModel.CloseCommand = _closeCommand;

            _notificationViewModel = new NotificationViewModel();
        }

        public void OnTreeRead()
        {
            HideWait();
            _searchController.TreeChanged();
        }

        virtual public void OnSwitchBrand(Brand brand)
        {
            if (_context.GetSession() == null)
            {
                SetWelcomePage();
                return;
            };

            ShowWait();
            _welcomeController.OnSwitchBrand(ClientBranding.Instance.SelectedBrand);
            _taskMenuBarController.OnSwitchBrand(ClientBranding.Instance.SelectedBrand);
            _jobController.OnSwitchBrand(ClientBranding.Instance.SelectedBrand);
            _activityHeaderViewModel.UpdateCustomLogo();
            var newTask = TaskScheduler.Default;
            var task = new Task(() => SwitchBrand(brand));
            task.LogExceptions(HideWait);
            BrandSwitchingTask = task.ContinueWith(brandUpdateTask =>
            {
                //fire brand changed event
                ClientBranding.Instance.RaiseBrandUpdated();

                if (ActiveViewModel is WelcomePageViewModel)
                {
                    OnActiveViewModelChanged(ActiveViewModel);
                }
                else if (!ClientBranding.Instance.SelectedBrand.IsCatalogTreeAvailable)
                {
                    _activity.ApplicationActions.ResetActivityHeaderViewModel();
                    _activity.WelcomeActions.ShowWelcomePage();
                }
                HideWait();
            },
       CancellationToken.None,
       TaskContinuationOptions.OnlyOnRanToCompletion,
       newTask);
            task.Start();
        }

        virtual public void LoginSucceeded(ISession session, bool reSignIn, bool redirectHome, bool registerWithNotificationManagerNeeded = true)
        {
            LoginSucceeded();

            _activity.UserAccountActions.ReinitializeAnalyticsOnUserSignIn();

            TaskHelper2.StartNew(_activity.UserAccountActions.DownloadBrandsLogos);

            if (registerWithNotificationManagerNeeded)
            {
                NotificationManager = new NotificationManager(_userController, _jobController, _myShopController, _searchController, _machineController, _orderController);
            }
            
            InitializeActivityHeader();
            _activityHeaderViewModel.ShowUserNameInHeader();

            if (redirectHome)
            {
                _activity.WelcomeActions.ShowWelcomePage(reSignIn);
            }

            CheckNotificationMessagesForUser();
            SetUserButtonEnabled(true);

            HideWait();
            try
            {
                if (session.Info.User.Info.UserType.IsRegisteredKind())
                {
                    AppSettings.UserSettings.PreviousLoginEmail = session.Info.User.Info.EmailAddress;
                }
            }
            catch (Exception) { };
        }

        public void InitializeActivityHeader()
        {
            _activityHeaderViewModel.IsEnabled = true;
            _taskMenuBarController.Enable();
            ResetActivityHeaderViewModel();
        }

        virtual public void LoginFailedCallback(Exception exception)
        {
            _notificationViewModel.IsError = true;
            if (exception is IncompatibleRemoteServiceException)
            {
                ExceptionsCollector.Add(exception);
                string clientServerCompatibilityVersion = (_context.GetSession() == null || _context.GetSession().Info.VersionInformation.ClientServerCompatibilityVersion == null) ? null : _context.GetSession().Info.VersionInformation.ClientServerCompatibilityVersion.ToString();
                _notificationViewModel.Message = String.Format(Resource.ServerConnectionError, clientServerCompatibilityVersion, "3.5.1.1");
                OnActiveViewModelChanged(_notificationViewModel, null);
            }
            else
            {
                _notificationViewModel.Message = Resource.CannotConnectToServer;

                var parser = new ClientWebServiceExceptionParser(exception);
                StringBuilder advancedExceptionMsg = new StringBuilder("\n\n");
                try
                {
                    if (parser.IsUsingClientProxy)
                    {
                        advancedExceptionMsg.AppendFormat(Resource.BlockedByProxyErrorFormat, "'toolcatalog.example' and 'production.toolcatalog.example'");
                        advancedExceptionMsg.AppendLine();
                        advancedExceptionMsg.AppendLine();
                        advancedExceptionMsg.AppendFormat(parser.WebExceptions.GetString());

                        _notificationViewModel.Message += advancedExceptionMsg.ToString();
                    }
                }
                catch (System.Configuration.ConfigurationErrorsException configExceptions)
                {
                    advancedExceptionMsg.Append(Resource.IssueInWinsockProtocol);
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.Append(configExceptions.Message);
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.AppendLine();

                    _notificationViewModel.Message += advancedExceptionMsg.ToString();
                }
                catch (Exception e)
                {
                    advancedExceptionMsg.Append(Resource.UnknownError);
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.Append(e.Message);
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.Append(Resource.SupportMessage + _context.GetApplicationConfiguration().AppIdentity.SupportEmailAddress);
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.AppendLine();

                    _notificationViewModel.Message += advancedExceptionMsg.ToString();
                }
                
                OnActiveViewModelChanged(_notificationViewModel, null);
                _searchController.ExceptionHandler(exception);
            }
            _activityHeaderViewModel.UpdateActivityHeaderText(Resource.LoginFailed);
            HideWait();
        }

        public void HttpConnectionFailedCallback(Exception exception)
        {
            _notificationViewModel.IsError = true;
            Exception ex = exception.GetInnermostOrThis();

            if (!NetworkDiagnosticsHelper.IsNetworkAvailable())
            {
                _notificationViewModel.Message = Resource.UnableToEstablishServerConnectionNoNetwork;
            }
            else if (ex is SocketException)
            {
                _notificationViewModel.Message = string.Format(Resource.UnableToEstablishServerConnection, (ex as SocketException).SocketErrorCode);
            }
            else if (ex is WebException)
            {
                var response = (ex as WebException).Response as HttpWebResponse;
                var status = (ex as WebException).Status;
                switch (status)
                {
                    case WebExceptionStatus.ProtocolError:
                        if (response == null)
                            _notificationViewModel.Message = Resource.UnableToEstablishServerConnection;
                        else
                            _notificationViewModel.Message = response.StatusCode == HttpStatusCode.NotFound   
                            ? string.Format(Resource.UnableToEstablishServerConnectionNotFound, response.ResponseUri)
                            : string.Format(Resource.UnableToEstablishServerConnection, response.StatusDescription);
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        _notificationViewModel.Message = Resource.UnableToEstablishServerConnectionNameResolutionFail;
                        break;
                    case WebExceptionStatus.Timeout:
                        _notificationViewModel.Message = Resource.UnableToEstablishServerConnectionTimeout;
                        break;
                    default:
                        _notificationViewModel.Message = response != null
                            ? string.Format(Resource.UnableToEstablishServerConnection, response.StatusDescription)
                            : Resource.UnableToEstablishServerConnection;
                        break;
                }
            }
            else
            {
                _notificationViewModel.Message = Resource.ConnectionFailure + ":" + ex.Message;
            }

            var parser = new ClientWebServiceExceptionParser(exception);
            StringBuilder advancedExceptionMsg = new StringBuilder("\n\n");
            try
            {
                if (parser.IsUsingClientProxy)
                {
                    advancedExceptionMsg.AppendFormat(Resource.BlockedByProxyErrorFormat, "'toolcatalog.example' and 'production.toolcatalog.example'");
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.AppendLine();
                    advancedExceptionMsg.AppendFormat(parser.WebExceptions.GetString());
                    _notificationViewModel.Message += advancedExceptionMsg.ToString();

                }
                else
                {
                    _notificationViewModel.Message += advancedExceptionMsg.AppendFormat(Resource.EnsureDomainAllowed, "'toolcatalog.example' and 'production.toolcatalog.example'")?.ToString();
                }
            }
            catch (System.Configuration.ConfigurationErrorsException configExceptions)
            {
                advancedExceptionMsg.Append(Resource.IssueInWinsockProtocol);
                advancedExceptionMsg.AppendLine();
                advancedExceptionMsg.Append(configExceptions.Message);
                advancedExceptionMsg.AppendLine();
                advancedExceptionMsg.AppendLine();

                _notificationViewModel.Message += advancedExceptionMsg.ToString();
            }
            catch (Exception e)
            {
                advancedExceptionMsg.Append(Resource.UnknownError);
                advancedExceptionMsg.AppendLine();
                advancedExceptionMsg.Append(e.Message);
                advancedExceptionMsg.AppendLine();
                advancedExceptionMsg.Append(Resource.SupportMessage + "  " + _context.GetApplicationConfiguration().AppIdentity.SupportEmailAddress);
                advancedExceptionMsg.AppendLine();
                advancedExceptionMsg.AppendLine();

                _notificationViewModel.Message += advancedExceptionMsg.ToString();
            }

            OnActiveViewModelChanged(_notificationViewModel, null);

            _searchController.ExceptionHandler(exception);
            _activityHeaderViewModel.UpdateActivityHeaderText(Resource.ConnectionFailure);
            SetUserButtonEnabled(false);
            _taskMenuBarController.SetHomeMenuBarItemEnabled(false);
            HideWait();
        }

        public void CollapseSidePanel()
        {
            _mainViewModel.IsSidePanelExpanded = false;
        }

        public void ExpandSidePanel()
        {
            _mainViewModel.IsSidePanelExpanded = true;
        }

        public void UpdateSidePanel()
        {
            _mainViewModel.UpdateSidePanelData();
        }

        public void UpdateActivitiesAreaData()
        {
            _mainViewModel.UpdateActivitiesAreaData();
        }

        public void SerializeApplicationState(string fileName)
        {
        }

        private void SwitchBrand(Brand brand)
        {
            if (_context.GetSession() == null)
                return;

            _context.GetUser().DataProvider.ChangeBrands(new List<Brand> { brand });
            AppSettings.UserSettings.DefaultBrand = brand;
            _activity.UserAccountActions.InitializeAnalytics();
        }

        private void WorkgroupInvitationAccepted(IWorkgroupInfo workgroupInfo)
        {
            var currentJob = _context.GetCurrentJob();

            if (_jobController != null && currentJob != null)
            {
                _context.GetUser().RefreshCurrentJob();
                _jobController.LockJob(currentJob);

                _jobController.RefreshJobDetails();
            }

            if (_machineController != null)
            {
                _machineController.LockActiveMachine();
            }
        }

        public void SetNavigationVisibility(bool visible)
        {
            _activityHeaderViewModel.HeaderTextVisible = !visible;
            _activityHeaderViewModel.ButtonGoBackVisible
                = _activityHeaderViewModel.ButtonGoForwardVisible
                = _activityHeaderViewModel.BreadcrumbsVisible
                = visible;
        }

        public void SetNumberOfInProgressTasks(int numberOfTasks)
        {
            _activityHeaderViewModel.NumberOfInProgressTasks = numberOfTasks.ToString();
        }

        public void SetNumberOfCompleteTasks(int numberOfTasks)
        {
            _activityHeaderViewModel.NumberOfCompleteTasks = numberOfTasks.ToString();
        }

        public void UpdateFaultyTasksWarningVisibility(bool show)
        {
            _activityHeaderViewModel.FaultyTasksWarningVisibility = show;
        }

        public void ShowDownloadButtonHelp(string helpString)
        {
            _activityHeaderViewModel.TaskManagerButtonHelp = helpString;
        }

        private void SetupOrderController()
        {
            _orderController = _context.Get<OrderController>();
            _orderController.ActiveViewModelChanged += OnActiveViewModelChanged;
            _activity.OrderActions = _orderController;
        }

        public void SetShoppingCartMode(Enumerations.Constants.ShoppingCartMode mode)
        {
            _activityHeaderViewModel.ShoppingCartMode |= mode;
        }

        public void ResetShoppingCartMode(ShoppingCartMode mode)
        {
            _activityHeaderViewModel.ShoppingCartMode = mode;
        }

        public void NegateShoppingCartMode(Enumerations.Constants.ShoppingCartMode modeToNegate)
        {
            if ((_activityHeaderViewModel.ShoppingCartMode & modeToNegate) == modeToNegate)
            {
                _activityHeaderViewModel.ShoppingCartMode &= ~modeToNegate;
            }
        }

        public bool CanSwitchBrand
        {
            get
            { 
              return _activityHeaderViewModel.CanSwitchBrand;
            }
            set
            {
                _activityHeaderViewModel.CanSwitchBrand = value;
            }
        }
        
        public void ShowMainWindow()
        {
            _mainViewModel.Show();
        }

        public void ToggleView()
        {
            _searchController.ToggleView();
        }

        public void ShowVersionInfo()
        {
            ViewModels.MessageViewModel.ShowInfoModal(_context, true, Resource.AboutToolSelector, VersionHelper.GetVersionInfo());
        }

        virtual public void OnActiveViewModelChanged(INotifyPropertyChanged viewModel)
        {
            OnActiveViewModelChanged(viewModel, null);
        }

        virtual public void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, bool doNotHandleLeave = false)
        {
            OnActiveViewModelChanged(viewModel, null, doNotHandleLeave);
        }

        public void ChangeActivityAreaViewModel(INotifyPropertyChanged viewModel, object param, bool doNotHandleLeave = false)
        {
            OnActiveViewModelChanged(viewModel, param, doNotHandleLeave);
        }

        public virtual void OnActiveViewModelChanged(INotifyPropertyChanged viewModel, object param, bool doNotHandleLeave = false)
        {
            if (_mainViewModel == null)
                return;

            ActiveViewModel = viewModel;

            Logger.WriteLine(Logger.DebugEnum.Navigation, "New View Model: ", viewModel.ToString());

            var viewLeaveViewModel = _mainViewModel.ActivitiesArea as IViewEnterOrLeave;
            if (!doNotHandleLeave && viewLeaveViewModel != null)
                viewLeaveViewModel.Leave();

            var viewModelWithEnterInterface = viewModel as IViewEnterOrLeave;
            if (viewModelWithEnterInterface != null)
                viewModelWithEnterInterface.Enter(param);

            _mainViewModel.ActivitiesArea = viewModel;

            var sidePanelViewModel = viewModel as IRequiresSidePanel;
            if (sidePanelViewModel != null)
            {
                _mainViewModel.SidePanel = sidePanelViewModel;
                sidePanelViewModel.RefreshPanelData();
            }

            SetShoppingCartVisibility(viewModel is IShoppingCartViewModel);
            _activityHeaderViewModel.SupportsBrandSelection = viewModel is IMultiBrandEnabledViewModel;
            UpdateMenuBarButtons();
        }

        private void ClosingApplication(object sender, CancelEventArgs e)
        {	
			e.Cancel = OnSessionEnding();
        }

        private void SetShoppingCartVisibility(bool visible)
        {
            _activityHeaderViewModel.IsShoppingCartVisible = visible;

            if (visible)
                ClientBranding.Instance.IsBrandingUIEnabled = false;
        }

        protected void UpdateMenuBarButtons()
        {
            if (_context.GetCurrentAssembly() != null)
            {
                if(_context.GetCurrentAssembly().HasOnlyOneItemToReplace || _context.GetCurrentAssembly().HasMoreThanOneItem
                    || ActiveViewModel is ToolAssemblyPageViewModel)
                {
                    _activity.TaskMenuBar.ShowToolAssemblyMenu();
                }
                else
                {
                    _activity.TaskMenuBar.HideToolAssemblyMenu();
                }
            }
            else
            {
                _activity.TaskMenuBar.HideToolAssemblyMenu();
            }

            _activity.TaskMenuBar.UpdateShoppingCartToolsCount(0);
            _activity.TaskMenuBar.EnableSessionDependents(_context.GetSession() != null);
        }

        //Activity Area
        public void ShowWait()
        {
            if (_mainViewModel != null)
                _mainViewModel.ShowOverlay();
        }

        public void ShowWait(string waitMessage)
        {
            if (_mainViewModel != null)
                _mainViewModel.ShowOverlay(waitMessage);
        }

        public void HideWait()
        {
            if (_mainViewModel != null)
                _mainViewModel.HideOverlay();
        }

        public void StartModalMode(bool showWait, string waitMessage)
        {
            if (_mainViewModel != null)
                _mainViewModel.StartModalMode(showWait, waitMessage);
        }

        public void EndModalMode()
        {
            if (_mainViewModel != null)
                _mainViewModel.EndModalMode();
        }

        public void UpdateActivityHeaderText(string headerText = null)
        {
            _activityHeaderViewModel.UpdateActivityHeaderText(headerText);
        }

        public XElement GetXml()
        {
            XElement currentView = null;
            var viewInformation = _mainViewModel.ActivitiesArea as IUISerializer;
            if (viewInformation != null)
            {
                currentView = viewInformation.GetXml();
            }

            List<XElement> appSerializerUristoSerialize = AppSerializerCounter.Instance.GetLastCalledUris().Select(uri => new XElement("LastUri",
                                                                new XElement("Uri", uri.URI),
                                                                new XElement("TimeCalled", uri.TimeCalled),
                                                                new XElement("Elapsed", uri.Elapsed)
                                                                )).ToList();
            var xElementsToSerialize = new List<XElement>();
            if (AppSerializerCounter.Instance.AppSerializer == AppSerializerTypes.All)
            {
                xElementsToSerialize.Add(new XElement("Version", VersionHelper.GetVersionInfo()));
                xElementsToSerialize.Add(new XElement("Date", DateTime.Now));
                xElementsToSerialize.Add(ExceptionsCollector.GetXml());
                xElementsToSerialize.Add(new XElement("LastUrisCalled", appSerializerUristoSerialize));                
            }
            if (AppSerializerCounter.Instance.AppSerializer == AppSerializerTypes.All || AppSerializerCounter.Instance.AppSerializer == AppSerializerTypes.CurrentView)
            {
                xElementsToSerialize.Add(new XElement("CurrentView", new XElement("Name", viewInformation), currentView, _searchController.GetXml()));
            }
            if (AppSerializerCounter.Instance.AppSerializer == AppSerializerTypes.All || AppSerializerCounter.Instance.AppSerializer == AppSerializerTypes.Counts)
            {
                xElementsToSerialize.Add(AppSerializerCounter.Instance.GetXml());
            }

            xElementsToSerialize.Add(SessionSerializer.Serialize(_context.GetSession()));

            return new XElement("Product", "Tool Selector",
                                xElementsToSerialize
                               );
        }

        private void ActivityHeaderViewModel_OnReset(object sender, EventArgs e)
        {
            ResetActivityHeaderViewModel();
        }

        public void ResetActivityHeaderViewModel()
        {
            ClientBranding.Instance.IsBrandingUIEnabled = true;
            _activity.TaskMenuBar.SetActiveHomeMenu();
            _activity.UiState = _welcomeController;

            if (_context.GetCurrentAssembly() != null)
                _context.GetCurrentJob().CurrentToolAssembly = null;

            SetNavigationVisibility(false);
            _searchController.Reset();
        }

        public void ShowAboutMessage()
        {
            var popupService = _context.Get<IWindowPopupService>();
            var aboutWindow = new AboutViewModel();
            popupService.ShowDialog(aboutWindow);
        }

        public void ShowTechnicalInformation()
        {
            ProcessMobile.Start(ClientBranding.Instance.SelectedBrand.TechnicalTipUrl);
        }

        virtual public void ShowTechnicalInformationViewNonModal(string url)
        {
            ProcessMobile.Start(url);
        }

        public void ShowConfigureTools()
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ConfigureTool, AnalyticsActivityName.Job);
            ProcessMobile.Start(ClientBranding.Instance.SelectedBrand.ConfigureToolsUrl);
        }

        virtual public void AppRestart()
        {
            Close();
            ProcessMobile.Start(CoreApp.ResourceAssembly.Location);
            CoreApp.Current.Shutdown();
        }

        public void SetupImpersonateUser()
        {
            var popupService = _context.Get<IWindowPopupService>();
            if (popupService == null)
                return;
            var impersonateUserViewModel = new ImpersonateUserViewModel(_context);
            popupService.ShowDialog(impersonateUserViewModel);
        }

        private void OnBackgroundActionCompleted(object sender, EventArgs e)
        {
            HideWait();
        }

        private void OnBackgroundActionStarted(object sender, EventArgs e)
        {
            ShowWait();
        }

        private void OnActiveSidePanelChanged(object viewModel)
        {
        }

        public void Close()
        {
            if (_context.GetSession() != null)
            {
                _context.GetSession().Close(true);
            }

            AppAnalyticsSession.Instance.AnalyticsManager.ForceEndSession(AnalyticsActivityName.ClosingApplication);
        }

        private void OnSidePanelExpandedOrCollapsed(bool isExpanded)
        {
            if (isExpanded)
            {
                if (SidePanelExpanded != null)
                    SidePanelExpanded(this, EventArgs.Empty);
            }
            else
            {
                if (SidePanelCollapsed != null)
                    SidePanelCollapsed(this, EventArgs.Empty);
            }
        }

        private void NotificationAvailablehandler(bool isError, string message)
        {
            _notificationViewModel.IsError = isError;
            _notificationViewModel.Message = message;
            OnActiveViewModelChanged(_notificationViewModel);
        }

        virtual public void UpdateNavigation(IHistory<IHistoryPage> history)
        {
            if (history == null)
            {
                SetNavigationVisibility(false);
                return;
            }

            var newPage = history.Book.FirstOrDefault();

            ClientBranding.Instance.IsBrandingUIEnabled = false; //no rebranding if navigating, location there will dictate brand

            //toggle what menu appears to be active
            if (newPage is IJob)
            {
                _activity.TaskMenuBar.SetActiveJobMenu();
            }
            else if (newPage is IToolsSourceInfo || newPage is IQuickSearchSourceInfo)
            {
                _activity.TaskMenuBar.HideToolAssemblyMenu();
                _activity.TaskMenuBar.SetActiveSearchMenu();
            }
            else if (newPage is IToolAssembly)
            {
                _activity.TaskMenuBar.SetActiveToolAssemblyMenu();
            }
            else if (newPage is IFeatureItemsNodeSourceInfo || newPage is Interface.IndustrySolution.IIndustrySolutionNodeSourceInfo)
            {
                _activity.TaskMenuBar.SetActiveSearchMenu();
            }

            _activityHeaderViewModel.ActiveNavigationHistory = history;
            SetNavigationVisibility(history.VisiblePages.Any());
            UpdateFilters(history.Cursor);
        }

        public void BreadcrumbGoBackToPreviousPage(bool removeCurrentPage)
        {
            var pageToRemove = _activityHeaderViewModel.ActiveNavigationHistory.Cursor;
            _activityHeaderViewModel.BreadcrumbGoBack();
            if (removeCurrentPage)
            {
                _activityHeaderViewModel.ActiveNavigationHistory.RemovePage(pageToRemove);
            }
        }

        virtual public void RefreshNavigationHistory()
        {
            if (_activityHeaderViewModel.ActiveNavigationHistory != null)
            {
                var oldHistory = _activityHeaderViewModel.ActiveNavigationHistory;
                _activityHeaderViewModel.ActiveNavigationHistory = null;
                _activityHeaderViewModel.ActiveNavigationHistory = oldHistory;
            }
        }

        public bool CanShowSidePanel()
        {
            var view = _mainViewModel.ActivitiesArea as IRequiresSidePanel;
            if (view != null && view.CanShowSidePanel)
                return true;
            return false;
        }

        public void RefreshSidePanelVisibility()
        {
            if (_mainViewModel.ActivitiesArea is IRequiresSidePanel)
            {
                _mainViewModel.RefreshSidePanelVisibility();
            }
        }

        public void AddToClipBoard<T>(T data) where T : class
        {
            _applicationClipboardService.Set(data);
        }

        public T GetFromClipBoard<T>() where T : class
        {
            return _applicationClipboardService.Get<T>();
        }

        private void UpdateFilters(object obj)
        {
            var toolsSource = obj as IToolsSourceInfo;
            if (toolsSource != null && toolsSource.CanEditFilters && _mainViewModel.SidePanel is FilterSelectionViewModel)
            {
                var filterSelectionViewModel = (FilterSelectionViewModel)_mainViewModel.SidePanel;

                if(ClientBranding.Instance.SelectedBrand.UnitOverride != Units.BrandDefualt)
                {
                    filterSelectionViewModel.Unit = ClientBranding.Instance.SelectedBrand.UnitOverride;;
                }
                filterSelectionViewModel.Update();
            }
        }

        public bool OnSessionEnding()
        {
            return false; //nothing to do for tool selector on session ending
        }

        public void UpdateSoftwareStatus()
        {
            if(_welcomeController != null)
                _welcomeController.NotifyUpdateStatusInfoRetrieved();

            if (_notificationViewModel != null)
                _notificationViewModel.NotifyUpdateStatusInfoRetrieved();
        }

        public void CloseMainWindow()
        {
            _mainViewModel.Close();
        }

        public void SetWelcomePage()
        {
            _activity.WelcomeActions.ShowWelcomePage();
        }

        public void UpdateNotificationIcon(int numberOfUnreadMessages)
        {
            _activityHeaderViewModel.NumberOfNotifications = numberOfUnreadMessages.ToString();
        }

        public void CheckNotificationMessagesForUser()
        {
            _activityHeaderViewModel.CheckNotificationMessagesForUser();
        }

        public void SetUserButtonEnabled(bool enableButton)
        {
            _activityHeaderViewModel.ButtonUserEnabled = enableButton;
        }

        public bool CheckIfVersionCompatibleAndInstallNewVersion(string messageToShow, string versionToCompare)
        {
            var clientVersion = new Version(versionToCompare);
            var appVersion = new Version("3.5.1.1");

            if (clientVersion > appVersion)
            {
                var configuration = _context.GetApplicationConfiguration();

                if (configuration.ConnectToServerType == ServerType.Mobile)
                {
                    MessageHelper.ShowNotification(Resource.UpdateRequired, messageToShow);

                    return false;
                }
                else
                {
                    if (MessageHelper.ConfirmUserRequest(messageToShow, Resource.UpdateRequired))
                    {
                        _activity.UserAccountActions.DownloadInstallApplication();
                    };
                }
                return false;
            }
            return true;
        }
    }
}
