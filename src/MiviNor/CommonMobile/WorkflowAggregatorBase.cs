/*
 * Connects the desktop-style view models from the data layer to platform-specific mobile screens
 * and popups. Start shows the splash screen and runs Initialize on a worker thread. Initialize
 * resolves the service wrapper and screen switch manager, registers a popup handler for each view
 * model type, and then runs ContinueInitialization, which enables screen switching once a session
 * token exists. Most Show methods follow the same path: ask the screen switch manager whether a
 * new screen may appear, build a presenter model (often still a running Task), and pass it to an
 * abstract method the platform subclass implements. Overlay flags on the main view model are
 * mirrored into StartLoading through TaskCompletionSources. Brand state is kept in step with
 * ClientBranding in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Assemblies;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Infrastructure.View_Models.Feeds;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.View_Models.MyShop;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.View_Models.Tasks;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Assemblies.Export;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.About;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using MiviNor.CommonMobile.Presenters.CustomTools;
using MiviNor.CommonMobile.Presenters.ECommerce;
using MiviNor.CommonMobile.Presenters.FeedsAndSpeeds;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.CommonMobile.Presenters.MyTools;
using MiviNor.CommonMobile.Presenters.MyWorkholdings;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ProductView.Availability;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.TreeView.RankResults;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Presenters.UserLogin;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Data;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.eCommerce;
using MiviNor.Mobile.CommonPCL;
using MiviNor.Mobile.CommonPCL.Interfaces;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Branding;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.MobilePresenters.Presenters.Infrastructure;
using MiviNor.MobilePresenters.Presenters.Jobs;
using MiviNor.MobilePresenters.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Presenters.User.MessagingCenter;
using MiviNor._Partials;
using TinyIoC;
using MiviNor._Stubs;
using MiviNor.Client.Infrastructure.Helpers;
using IFeatureSourceInfo = MiviNor.Interface.IFeatureSourceInfo;
using TaskMenuBarController = MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers.TaskMenuBarController;
using TaskHelper = MiviNor.CommonMobile.Helpers.TaskHelper;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using IMessageBox = MiviNor.CommonMobile.Interfaces.IMessageBox;
using CustomToolsMobile = MiviNor.MobilePresenters.Presenters.CustomTools;

namespace MiviNor.CommonMobile
{
	/// <summary>
	/// Abstract base for the mobile workflow. Subclasses supply every screen and popup through the
	/// abstract members and the overridable virtual ones. This class builds the models and decides
	/// when they are shown.
	/// </summary>
	public abstract class WorkflowAggregatorBase : IWorkflowAggregator, ITreeViewWorkflowManager, IUrlOpener, IDalRequiredWorkflowAggregator, IEmailSender
	{
		#region Fields


		/// <summary>
		/// Resolved in ContinueInitialization before the session token check, so it is set even
		/// when initialization returns false. It is null before that call.
		/// </summary>
		private CreateTempToolAssemblyTask _createTempToolAssemblyTask;
		/// <summary>
		/// The only source of services and presenters here; almost every Show method resolves its
		/// presenter from it.
		/// </summary>
		protected readonly IIocContainer _container;
	    /// <summary>
	    /// Assigned in Initialize. Until then, only CloseCurrentViewModel checks it for null; the
	    /// other screen methods dereference it directly.
	    /// </summary>
	    private ScreenSwitchManager _screenSwitchManager;
	    /// <summary>
	    /// Resolved lazily by the PresentationController property below.
	    /// </summary>
	    private PresentationControllerMobile _presentationController;
	    private WindowPopupService _windowPopupService;
        /// <summary>
        /// Filled only when the Activity property is first read. CloseCurrentJob and
        /// ShowRegisterPopup read this field directly, so they see null if the property has not
        /// been read before.
        /// </summary>
        Activity _activity;
		/// <summary>
		/// Set by Start and again by the Retry action in ShowStartupException. StartUI hands the
		/// current value to StartLoading.
		/// </summary>
		protected Task<bool> _initializationTask;
		/// <summary>
		/// Lazily built by the CurrentBranding getter and overwritten first thing in
		/// SetCurrentBrand.
		/// </summary>
		IBranding _currentBranding;
		/// <summary>
		/// Resolved in ContinueInitialization; ShowJobEditScreen writes the selected job into it.
		/// </summary>
		JobManagementViewModel _jobManagementViewModel;


		#endregion

		#region Properties

		/// <summary>
		/// Goes through ServiceWrapper, which is assigned in Initialize, so User and Session
		/// dereference null if read before that.
		/// </summary>
		public IApplicationContext ApplicationContext { get { return ServiceWrapper.ApplicationContext; } }

		public virtual IUser User
		{
			get { return ApplicationContext.GetUser(); }
		}

		public virtual ISession Session
		{
			get { return ApplicationContext.GetSession(); }
		}

		public virtual IIocContainer Container
		{
			get { return _container; }
		}

		/// <summary>
		/// Resolved from the container on every read rather than cached.
		/// </summary>
		public virtual ApplicationConfiguration Configuration
		{
			get { return Container.Resolve<ApplicationConfiguration>(); }
		}

		public IModel CurrentViewModel { get; protected set; }

		/// <summary>
		/// Reads the static active view model of the desktop PresentationController class, not the
		/// mobile instance below.
		/// </summary>
		public INotifyPropertyChanged DalViewModel
		{
			get { return MiviNor.Client.Infrastructure.Controllers.PresentationController.ActiveViewModel; }
		}

		private object _setActiveViewModelForDalLock = new object();

		/// <summary>
		/// Makes the data layer's active view model change without switching screens. It turns off
		/// DAL-driven loadings, disables screen switching around OnActiveViewModelChanged, and
		/// re-enables it in finally even if the call throws. The lock stops a second caller's
		/// finally from re-enabling switching while the first call is still inside
		/// OnActiveViewModelChanged. Switching is always left true afterwards, whatever it was
		/// before.
		/// </summary>
		public void SetActiveViewModelForDal(INotifyPropertyChanged viewModel)
		{
			ShowLoadingsFromDal = false;
			lock (_setActiveViewModelForDalLock)
			{
				try
				{
					PresentationController.EnableScreenSwitchingOnViewModelChange = false;
					PresentationController.OnActiveViewModelChanged(viewModel);
				}
				finally
				{
					PresentationController.EnableScreenSwitchingOnViewModelChange = true;
				}
			}
		}

		public PresentationControllerMobile PresentationController
		{
			get
			{
				// The container is asked for the base PresentationController and the result is
				// cast to the mobile subclass. A registration of any other type throws
				// InvalidCastException on first access.
				return _presentationController ?? (_presentationController = (PresentationControllerMobile) _container.Resolve<PresentationController>());
			}
		}

        private WindowPopupService WindowPopupService
        {
            get
            {
                return _windowPopupService ?? (_windowPopupService = _container.Resolve<WindowPopupService>());
            }
        }

		public Activity Activity
		{
			get
			{
				// Lazily resolved and cached; only the first read goes to the container.
				return _activity ?? (_activity = _container.Resolve<Activity>());
			}
		}

		public EditItemInAssemblyModel EditedItemInAssemblyModel { get; private set; }
		
		public ServiceWrapper ServiceWrapper { get; protected set; }

		/// <summary>
		/// A pass-through to the screen switch manager's last arguments. CloseCurrentJob writes it
		/// back to stay on the previous screen.
		/// </summary>
		public IScreenArguments CurrentScreenArguments
		{
			get
			{
				return _screenSwitchManager.LastScreenArguments;
			}
			set { _screenSwitchManager.LastScreenArguments = value; }
		}

		public IApplicationSettings ApplicationSettings { get { return Configuration.CurrentSettings; }}

		public ClientBranding DalBranding
        {
	        get { return ClientBranding.Instance; }
        }

		public MiviNor.Enumerations.Enum.Brand CurrentBrand
		{
			// Falls back to Brand.None when no branding could be built, for example when
			// ClientBranding has no brands.
			get { return CurrentBranding?.BrandingItem.Brand ?? MiviNor.Enumerations.Enum.Brand.None; }
		}

		/// <summary>
		/// The getter builds the branding only once and only when ClientBranding has at least one
		/// brand. Otherwise it returns null and retries on the next read. The setter starts the
		/// brand switch and returns before it finishes.
		/// </summary>
		public IBranding CurrentBranding
        {
            get
            {
                if(_currentBranding == null 
	                && ClientBranding.Instance.Brands.Any())
                {
	                // Uses the data layer's selected brand when there is one, otherwise
	                // ClientBranding's default brand.
	                var dalBrand = DalBranding.SelectedBrand == null?ClientBranding.Instance.DefaultBrand:ClientBranding.Instance.SelectedBrand.Brand;

					_currentBranding = GetBrandingForBrand(dalBrand);
                    
                }

                return _currentBranding;
            }
      
			set
			{
	            // Skips the switch only when both the data layer and this class already show
	            // value's brand. Reading CurrentBranding here may itself build the branding
	            // lazily.
	            if (DalBranding.SelectedBrand != null
	                && DalBranding.SelectedBrand.Brand == value.BrandingItem.Brand
					&& CurrentBranding != null
					&& CurrentBranding.BrandingItem.Brand == value.BrandingItem.Brand)
		            return ;

                // Set Backend and wait for it
				var task = SetCurrentBrand(value);

				// The brand switch task is handed to the loading display and not awaited, so
				// callers of the setter continue while the switch is still running.
				StartLoading(task);
			}
        }

	    /// <summary>
	    /// Stores the new branding before touching the data layer. When the data layer's
	    /// SelectedBrand change raises PropertyChanged, DalBrandingChangedHandler then finds
	    /// CurrentBrand already equal to the new brand and does nothing, so the setter is not
	    /// re-entered. Exceptions from the data layer assignment are logged and swallowed.
	    /// Completion waits for the presentation controller's BrandSwitchingTask when one exists.
	    /// </summary>
	    protected virtual async Task SetCurrentBrand(IBranding branding)
	    {
			_currentBranding = branding;

		    if (branding != null)
		    {
			    Logger.Log.Info("Set CurrentBranding to " + _currentBranding.BrandingItem.Brand);
		    }

			// The data layer brand assignment runs on a worker thread so the caller's thread is
			// not held while the backend switches.
			await Task.Factory.StartNew(() =>
				{
					try
					{
						DalBranding.SelectedBrand = _currentBranding.BrandingItem;
					}
					catch (Exception e)
					{
						Logger.Log.Error("Exception when switching brand {0}", e);
					}
				});

			Logger.Log.Info("CurrentBrand set to " + _currentBranding.BrandingItem.Brand);

			// Only awaited when the controller has a switch in progress; otherwise the method
			// finishes after the assignment.
			if (PresentationController.BrandSwitchingTask != null)
				await PresentationController.BrandSwitchingTask;
		}

	    /// <summary>
	    /// ShowBrandChoosingScreen awaits this before showing the chooser, so brand choice blocks
	    /// until the source is given a result.
	    /// </summary>
	    public TaskCompletionSource<bool> BrandLogosDownloadedTask { get; } = new TaskCompletionSource<bool>();

		public ActivityHeaderViewModel ActivityHeaderViewModel
		{
			// Resolves the header view on every read and casts its DataContext. A data context of
			// another type throws InvalidCastException.
			get { return (ActivityHeaderViewModel) Container.Resolve<System.ComponentModel.Composition.Hosting.ActivityHeaderView>().DataContext; }
		}

		/// <summary>
		/// Set by ShowUserNotifications just before the notifications screen is shown.
		/// </summary>
		public UserMessagingCenterPresenter.Model MessagingCenterViewModel { get; set; }

		#endregion


		/// <summary>
		/// Maps each brand to the IBranding type that GetBrandingForBrand constructs by reflection.
		/// A brand missing from this map makes that lookup throw KeyNotFoundException, so every
		/// brand that can be selected needs an entry first.
		/// </summary>
		internal static Dictionary<MiviNor.Enumerations.Enum.Brand, Type> BrandingsByBrand = new Dictionary<MiviNor.Enumerations.Enum.Brand, Type>();

		/// <summary>
		/// Flips to false only after ContinueInitialization gets past the session token check. A
		/// Retry after a failed start therefore still runs the one-time brand handler attachment.
		/// </summary>
		bool _firstInitialization = true;

		#region Constructors

		protected WorkflowAggregatorBase(IIocContainer container)
		{
			// Stored only; services and managers are resolved later in Initialize, not here.
			_container = container;

			Logger.Log.Info("Current Culture: {0}", ClientLocalizableResources.Resource.Culture);
		}

		

		#endregion

		#region Methods

		#region Initialization

		/// <summary>
		/// Shows the splash screen on the calling thread, then runs Initialize on the thread pool.
		/// The resulting task is kept for StartUI and not awaited here.
		/// </summary>
		public void Start()
		{
			Logger.Log.Debug("* WorkflowAggregatorBase Start");
			ShowSplashScreen();

			_initializationTask = Task<bool>.Factory.StartNew(() =>
			{
				return Initialize();
			});
		}

		/// <summary>
		/// True whenever multi-brand mode is off. In multi-brand mode it is false only while the
		/// user's default brand is Brand.None.
		/// </summary>
		public bool IsBrandSelected
		{
			get
			{
				if (!ClientBranding.Instance.IsMultipleBrandsEnabled)
					return true;

				if (MiviNor.Client.Infrastructure.AppSettings.UserSettingsConfiguration.Instance.DefaultBrand == MiviNor.Enumerations.Enum.Brand.None)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Waits for brand logos, shows the manufacturer chooser through the header off the UI thread
		/// (its window view stores its view model through the overload below and returns once the
		/// user has chosen), then reads the choice. The field is cleared afterwards so the next
		/// call cannot see a stale choice.
		/// </summary>
		public async Task<Brand> ShowBrandChoosingScreen(BrandChoiceCaller from)
		{
			await BrandLogosDownloadedTask.Task;

				// Runs through TaskHelper.StartNew so the header call, which the overload below
				// relies on to store the chooser's view model, does not run on the caller's
				// thread.
				await TaskHelper.StartNew(() =>
				{
					// Hide Manufacturer
					ActivityHeaderViewModel.ShowManufacturer(null);
				});

          
			// Requires the overload below to have stored the chooser view model during the header
			// call; if it was not called, this dereferences null.
			var result = _brandChoosingViewModel.ChosenBrand;

			_brandChoosingViewModel = null;

			return result;

		}

		/// <summary>
		/// Written only by the overload below and cleared by the async overload after reading
		/// ChosenBrand.
		/// </summary>
		private CatalogSearchListMobileViewModel _brandChoosingViewModel;

		/// <summary>
		/// Called while the chooser is being shown, so the async overload can later read the chosen
		/// brand from this view model.
		/// </summary>
		public virtual void ShowBrandChoosingScreen(CatalogSearchListMobileViewModel viewModel)
		{
			_brandChoosingViewModel = viewModel;
		}

		/// <summary>
		/// The base version only logs. Both Start and StartUI call it, so subclasses override it to
		/// render the splash screen.
		/// </summary>
		public virtual void ShowSplashScreen()
		{
			Logger.Log.Info("ShowSplashScreen");
		}

		void FastInitialize()
		{
			
		}
	    /// <summary>
	    /// Passed as the callback to InitializeServices. If the data layer already has an active
	    /// view model, screen switching is opened only for RetryActiveViewModel, so that view
	    /// model's screen is pushed and covered by the initialization loading. Switching is then
	    /// closed again until ContinueInitialization opens it. Without an active view model the
	    /// splash screen is shown again.
	    /// </summary>
	    protected virtual Task StartUI()
		{
			if (MiviNor.Client.Infrastructure.Controllers.PresentationController.ActiveViewModel != null)
			{
				PresentationController.EnableScreenSwitchingOnViewModelChange = true;
			    PresentationController.RetryActiveViewModel();

			    this.StartLoading(_initializationTask);

			    PresentationController.EnableScreenSwitchingOnViewModelChange = false;
			}
			else
			{
				ShowSplashScreen();
			}


			return Task.CompletedTask;
		}

		/// <summary>
		/// The order matters. ServiceWrapper and the screen switch manager must exist before
		/// handlers or screens use them. The NewScreenPushedEvent subscription is made only while
		/// _firstInitialization is still true. AddHandlers registers every popup type before
		/// Reconnect. The return value is whatever ContinueInitialization reports, which becomes
		/// the result of _initializationTask.
		/// </summary>
		public virtual bool Initialize()
		{

			this.ServiceWrapper = _container.Resolve<ServiceWrapper>();
			_screenSwitchManager = _container.Resolve<ScreenSwitchManager>();


			if (_firstInitialization)
			{
				// Subscribed before ContinueInitialization can flip the flag, so it happens on the
				// first pass even if the session check then fails.
				EventAggregator.Hub.Subscribe<NewScreenPushedEvent>(NewScreenPushedHandler);
			}

			ServiceWrapper.InitializeServices(() =>
			{
				StartUI();
			});
			AddHandlers();
			ServiceWrapper.Reconnect();

			return ContinueInitialization();
		}

		/// <summary>
		/// Also used on its own by the Retry action in ShowStartupException. It resets the
		/// startup-exception flag, publishes the workpiece material service, and stops with false
		/// when there is no session token. Otherwise it opens screen switching, arranges for the
		/// next start screen to skip the switch check, and asks the controller to push the active
		/// view model's screen.
		/// </summary>
		public bool ContinueInitialization()
		{
			_startupExceptionShown = false;
			var wpmswrapper = Container.Resolve<WorkpieceMaterialService>();

			ApplicationObjectsProvider.Instance.Set<IWorkpieceMaterialService>(wpmswrapper);

			_createTempToolAssemblyTask = _container.Resolve<CreateTempToolAssemblyTask>();

			// A null or empty token returns false before _firstInitialization changes, so the
			// first-time steps run again on the next successful attempt.
			if (string.IsNullOrEmpty(_container.Resolve<IToolSelectionClient>().Session.SessionToken))
			{
				Logger.Log.Info("SessionToken is empty, maybe no internet?");
				return false;
			}
			if (_firstInitialization)
			{
				FastInitialize();

				AttachBrandChangedHandlers();
			}

			_firstInitialization = false;

			_jobManagementViewModel = _container.Resolve<JobManagementViewModel>();
			

			// Re-enables the switching that StartUI disabled, so RetryActiveViewModel below can
			// push the active screen.
			PresentationController.EnableScreenSwitchingOnViewModelChange = true;
            PresentationController.ShowStartScreenAsynchronously = true;
		    // Consumed once by ShowStartScreen, which then skips AboutToShowNewScreen for the
		    // start screen pushed during startup.
		    _skipAsyncCheckingFromStartScreen = true;
			PresentationController.RetryActiveViewModel();

            // Records the build version from the resolved version provider once initialization has
            // succeeded.
            VersionHelper._toolSelectorBuild = Container.Resolve<IAssemblyVersionProvider>().GetAssemblyVersion();

            return true;
		}

        /// <summary>
        /// Removes the handler before adding it, so repeated calls leave exactly one subscription.
        /// </summary>
        void AttachBrandChangedHandlers()
        {
	        DalBranding.PropertyChanged -= DalBrandingChangedHandler;
	        DalBranding.PropertyChanged += DalBrandingChangedHandler;
        }

        /// <summary>
        /// Reacts only to SelectedBrand changes. When the data layer's brand differs from
        /// CurrentBrand, it goes through the CurrentBranding setter and refreshes the user menu's
        /// brand combobox. For example, if the data layer moves from brand A to brand B while this
        /// class still reports A, the setter runs SetCurrentBrand(B). That stores B first, so any
        /// PropertyChanged raised by its own assignment finds B equal to B and stops.
        /// </summary>
        void DalBrandingChangedHandler(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SelectedBrand")
            {
	            var newDalBrand = DalBranding.SelectedBrand.Brand;
	            var oldDalBrand = CurrentBrand;

				if (newDalBrand != oldDalBrand)
				{
					CurrentBranding = GetBrandingForBrand(newDalBrand);

					Container.Resolve<UserMenuPresenter>().RefreshBrandComboboxState();
				}
            }
        }

		/// <summary>
		/// Set by ShowStartupException and cleared by ContinueInitialization; protected so
		/// subclasses can read it.
		/// </summary>
		protected bool _startupExceptionShown;
		/// <summary>
		/// The time of the most recent NewScreenPushedEvent. NewScreenPushedHandler compares
		/// against it to drop models from older pushes.
		/// </summary>
		DateTime _screenPushedTime;

		/// <summary>
		/// When true, the main view model's overlay becoming visible is shown as a loading through
		/// StartLoading. SetActiveViewModelForDal turns it off; SignOut and ShowChangePasswordPopup
		/// turn it on.
		/// </summary>
		public bool ShowLoadingsFromDal { get; set; }

		/// <summary>
		/// Edge-triggered: it acts only when the overlay flag differs from the cached value, unless
		/// force is set. When the overlay hides, the current loading source is completed, which
		/// ends its loading display. When it shows and DAL loadings are enabled, a new source is
		/// created, its loading is started on the UI thread, and only then is the previous source
		/// completed, so no gap appears between the two. For example, a forced call while visible
		/// starts S2 and then completes S1; a later hide completes S2.
		/// </summary>
		private void OverlayLoadingChanged(bool force = false)
		{
			if (!force && _isOverlayVisible == PresentationController.__mainViewModel.IsOverlayVisible)
				return;

			// Cached even when nothing is shown, so a later hide still completes whatever source
			// is current. TrySetResult makes that a no-op if it is already done.
			_isOverlayVisible = PresentationController.__mainViewModel.IsOverlayVisible;

			if (!_isOverlayVisible)
			{
				_currentLoading?.TrySetResult(true);
			}
			else
			{
				if (ShowLoadingsFromDal)
				{
					var previousLoading = _currentLoading;
					_currentLoading = new TaskCompletionSource<bool>();
					TaskHelper.InvokeOnUIThread(() =>
					{
							StartLoading(_currentLoading.Task, PresentationController.__mainViewModel.WaitMessage);
							previousLoading?.TrySetResult(true);
					});

				}
			}
		}

		/// <summary>
		/// The source behind the current overlay loading; replaced on each visible edge and
		/// completed on hide.
		/// </summary>
		TaskCompletionSource<bool> _currentLoading;
		bool _isOverlayVisible;
		/// <summary>
		/// Same role as _currentLoading, for the modal overlay.
		/// </summary>
		TaskCompletionSource<bool> _currentModalLoading;
		bool _isModalOverlayVisible;

		/// <summary>
		/// The modal counterpart of OverlayLoadingChanged, without a force option and not gated by
		/// ShowLoadingsFromDal. When the modal overlay hides, its loading ends, and any
		/// connect-and-sign-in task still running gets its own loading. Background sign-in work
		/// therefore stays visible after the modal closes.
		/// </summary>
		private void ModalOverlayLoadingChanged()
		{
			if (_isModalOverlayVisible == PresentationController.__mainViewModel.IsModalOverlayVisible)
				return;

			_isModalOverlayVisible = PresentationController.__mainViewModel.IsModalOverlayVisible;

			if (!_isModalOverlayVisible)
			{
				_currentModalLoading?.TrySetResult(true);


					// Assumes the activity's UserAccountActions is a UserAccountController; any
					// other implementation throws InvalidCastException here.
					var connectAndSignInTask = ((UserAccountController) Activity.UserAccountActions).ConnectAndSignInTask;
					if (connectAndSignInTask != null)
					{
						StartLoading(connectAndSignInTask);
					}
			}
			else
			{
				_currentModalLoading = new TaskCompletionSource<bool>();

				StartLoading(_currentModalLoading.Task, PresentationController.__mainViewModel.ModalWaitMessage);
			}

		}

		private void AddHandlers()
		{
		    // Subscribed through the weak event helper, so the main view model's event does not
		    // hold this aggregator alive. The handler receives the host and dispatches by property
		    // name.
		    var mainViewModel = PresentationController.__mainViewModel;
		    Helpers.WeakEventManager.SetPropertyChangedHandler
		        (
		            this,
		            e => mainViewModel.PropertyChanged += e,
		            e => mainViewModel.PropertyChanged -= e,
		            (host, sender, e) =>
		            {
		                if (e.PropertyName == "IsOverlayVisible")
		                {
		                    host.OverlayLoadingChanged();
		                }

		                if (e.PropertyName == "IsModalOverlayVisible")
		                {
		                    host.ModalOverlayLoadingChanged();
		                }
		            });

            // The WithWait handlers block the popup service's calling thread until the given view
            // model's ClosePopupWindowTaskCompletionSource completes. Passing x => x means the
            // data layer view model itself carries that source.
            SetTryCatchingUiHandlerWithWait<AddUserContactViewModel>(ShowPopupWithTextfield, x => x);
		    SetTryCatchingUiHandlerWithWait<NewFolderViewModel>(ShowPopupWithTextfield, x => x);
			SetTryCatchingUiHandlerWithWait<ReportProblemViewModel>(ShowReportProblemViewModel, x => x);
			// Reads task right after InvokeOnUIThread, so that call must have run the lambda
			// before it returns. Wait then blocks the caller until the sign-in popup's task
			// finishes.
			WindowPopupService.SetHandler<ShoppingCartSignInViewModel>(x => TryCatchAndLog(() =>
			{
				Task task = null;
				TaskHelper.InvokeOnUIThread(() => task = ShowPaymentAccountSignInPopup(x));
				task.Wait();
			}, "Exception showing Payment SignIn popup {0}"));


			// Fire-and-forget: ShowOrderDetails is async and its task is not awaited, so the
			// handler returns before the order loads.
			SetTryCatchingUiHandler<ShoppingCartPopupViewModel>(x =>
	        {
		        ShowOrderDetails(x.OrderDetailsViewModel);
			});

			SetTryCatchingUiHandlerWithWait<CustomToolAssembliesViewModel>(x => ShowCustomToolAssembliesPopupMessage(new CustomToolAssembliesMobileViewModel(x)), x => x);

			SetTryCatchingUiHandlerWithWait<ToolBossInventoriesViewModel>(ShowToolBossInventoriesPopup, x => x);

			SetTryCatchingUiHandler<ChangeEmailAddressViewModel>(ShowChangeEmailAddressPopup);

			// The mobile view model is built and initialized on the calling thread; only showing
			// it is marshalled to the UI thread.
			WindowPopupService.SetHandler<ExportToolAssembliesContainerViewModel>(x => TryCatchAndLog(() =>
				{
					var mobileViewModel = new ExportContainerMobileViewModel(this);
					mobileViewModel.Initialize(x);
					TaskHelper.InvokeOnUIThread(() => ShowExportJobPopup(mobileViewModel));
				}, "Exception while showing ExportToolAssembliesContainerViewModel: {0}"));

			SetTryCatchingUiHandler<HierarchalResultDisplayViewModel>(ShowHierarchicalResultDisplay);

			SetTryCatchingUiHandler<ResultDisplayViewModel>(ShowResultDisplay);

			SetTryCatchingUiHandler<NotificationWithLinkViewModel>(x => Container.Resolve<IMessageBox>().ShowNotificationWithLink(x));

			// Handles only projection-length children. It resets their close source, shows a
			// loading until ProjectionLengthRange is non-null, and then opens the popup on the UI
			// thread. Other child view model types fall through without showing anything.
			WindowPopupService.SetHandler<EditToolItemPropertyViewModel>(x => TryCatchAndLog(async () =>
			{
				if (x.ChildViewModel is EditProjectionLengthViewModel editProjectionLength)
				{
					editProjectionLength.ResetClosePopupWindowTaskCompletionSource();
					var complexTask = TaskHelper.ComplexTask(() => editProjectionLength.ProjectionLengthRange != null);
					await StartLoading(complexTask);
					TaskHelper.InvokeOnUIThread(() => ShowEditProjectionLengthPopup(new EditProjectionLengthMobileViewModel(x.ChildViewModel as EditProjectionLengthViewModel, WindowPopupService)));
				}

			}, "Exception while showing Edit Tool Item: {0}"));

			// Uses a synchronous rename dialog. An empty reply or an unchanged name cancels;
			// anything else is written back and confirmed. For example, "Report" kept as "Report"
			// calls Cancel, while "Report 2" sets NewName and calls Ok.
			WindowPopupService.SetHandler<RenameViewModel>(x => TryCatchAndLog(() =>
			{
				var newFileNameDlg = Container.Resolve<RenameDialogSynchronousWrapper>();
				var origVal = x.NewName;
				var result = newFileNameDlg.RequestNewNameFromTheUserSync(x.Title, x.Label, origVal);

				if (string.IsNullOrEmpty(result) || origVal == result)
				{
					x.Cancel();
					return;
				}

				x.NewName = result;
				x.Ok();

			}, "Exception while showing RenameViewModel Dialog: {0}"));

			SetTryCatchingUiHandler<TextboxDialogViewModel>(x => ShowTextboxDialog(new TextboxDialogMobileViewModel(x)));

			SetTryCatchingUiHandlerWithWait<SelectPurchasingAccountTypeViewModel>(ShowSelectPurchasingAccount, x => x);

			SetTryCatchingUiHandler<AccountTypeViewModel>(ShowSelectAccountType);

			SetTryCatchingUiHandler<CustomToolsViewModel>(ShowCustomToolsWebUi);

			SetTryCatchingUiHandlerWithWait<AddToolToViewModel>(ShowAddToolToDialog, x => x);

			SetTryCatchingUiHandlerWithWait<AddFeatureToJobViewModel>(ShowAddToolToDialog, x => x);

			// Waits on the child view model's close source rather than on the wrapper's own.
			SetTryCatchingUiHandlerWithWait<AddItemToOtherOrdersViewModel>(ShowAddItemToOtherOrders, x => x.ChildViewModel);

			SetTryCatchingUiHandler<ToolAssemblyDetailViewModel>(ShowMyToolDetails);

			// Not wrapped in a UI invoke, because ShowSelectSoldToShipToAccount marshals the show
			// itself and then blocks until close.
			WindowPopupService.SetHandler<SelectSoldToShipToAccountViewModel>(x => TryCatchAndLog(() =>
			{
				ShowSelectSoldToShipToAccount(x);
			}, "Exception while showing SelectSoldToShipToAccount: {0}"));

			SetTryCatchingUiHandler<FeedsSpeedContainerViewModel>(ShowFeedsAndSpeeds);

			SetTryCatchingUiHandler<MiviNor.Client.Infrastructure.ViewModels.ArtworkDetaislViewModel>(ShowProductViewDetails);

			// Resolved, initialized and shown on the popup service's calling thread without an
			// explicit UI thread hop.
			WindowPopupService.SetHandler<ListFreeFormConnectionsViewModel>(x => TryCatchAndLog(() =>
			{
				var mobileViewModel = Container.Resolve<ListFreeFormConnectionsMobileViewModel>();
				mobileViewModel.Initialize(x);
				ShowListFreeFormConnections(mobileViewModel);
			}, "Exception while showing Freeform Connections: {0}"));

			SetTryCatchingUiHandler<AboutViewModel>(ShowAboutPopup);

			SetTryCatchingUiHandler<WebBrowserViewModel>(OpenInAppBrowser);

			SetTryCatchingUiHandler<RequestCustomToolViewModel>(x => ShowRequestCustomToolDialog(new CustomToolsMobile.RequestCustomToolMobileViewModel(x)));

			SetTryCatchingUiHandler<AvailabilityFrameViewModel>(ShowAvailabilityPopup);
		}

		#endregion

		/// <summary>
		/// Registers a fire-and-forget handler that shows the popup on the UI thread. Errors are
		/// logged with the type name, for example "Exception while showing AboutViewModel: {0}" for
		/// T = AboutViewModel.
		/// </summary>
		private void SetTryCatchingUiHandler<T>(Action<T> action)
		{
			WindowPopupService.SetHandler<T>(x => TryCatchAndLog(() => InvokeOnUiThread(() => action(x)), "Exception while showing " + typeof(T).Name + ": {0}"));
		}

		/// <summary>
		/// Like SetTryCatchingUiHandler, but after the popup is shown it blocks until the selected
		/// view model's close source completes. The popup service call therefore returns only when
		/// the popup is closed. A null from ivmbFunc throws inside the try and is only logged.
		/// </summary>
		private void SetTryCatchingUiHandlerWithWait<T>(Action<T> action, Func<T, IViewModelBase> ivmbFunc)
		{
			WindowPopupService.SetHandler<T>(x => TryCatchAndLog(() =>
			{
				InvokeOnUiThread(() => action(x));
				ivmbFunc(x).ClosePopupWindowTaskCompletionSource.Task.Wait();
			}, "Exception while showing " + typeof(T).Name + ": {0}"));
		}

		public virtual void ShowHierarchicalResultDisplay(HierarchalResultDisplayViewModel viewModel)
		{
	        // Wraps the data layer view model and hands it to the platform's protected overload.
	        var mobileViewModel = new HierarchicalResultDisplayMobileViewModel(viewModel);
	        ShowHierarchicalResultDisplay(mobileViewModel);
        }

		/// <summary>
		/// Initializes on the calling thread, shows on the UI thread, then blocks the calling
		/// thread until the data layer view model's close source completes.
		/// </summary>
		public void ShowSelectSoldToShipToAccount(SelectSoldToShipToAccountViewModel selectSoldToShipToAccountViewModel)
		{
			var mobileViewModel = Container.Resolve<SelectSoldToShipToAccountMobileViewModel>();
			mobileViewModel.Initialize(selectSoldToShipToAccountViewModel);

			TaskHelper.InvokeOnUIThread(() => ShowSelectSoldToShipToAccount(mobileViewModel));

			selectSoldToShipToAccountViewModel.ClosePopupWindowTaskCompletionSource.Task.Wait();
		}

		/// <summary>
		/// Both the AddToolTo and AddFeatureToJob popups arrive here through IAddToolToViewModel.
		/// They share the abstract dialog with ShowAddItemToOtherOrders.
		/// </summary>
		public virtual void ShowAddToolToDialog(IAddToolToViewModel addToolToViewModel)
        {
	        var viewModel = Container.Resolve<AddToolToMobileViewModel>();
	        viewModel.Initialize(addToolToViewModel);
			ShowAddToolToDialog(viewModel);
        }

		private void ShowAddItemToOtherOrders(AddItemToOtherOrdersViewModel dalViewModel)
		{
			var viewModel = Container.Resolve<AddToolOtherOrdersMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowAddToolToDialog(viewModel);
		}

		/// <summary>
		/// A null or empty format falls back to "{0}". The exception is logged, then passed to
		/// Bootstrapper's trace handler when one is set. Every call in this class leaves rethrow
		/// false, so handler errors stop here after logging.
		/// </summary>
		private void TryCatchAndLog(Action action, string exceptionFormat = null, bool rethrow = false)
		{
			if (string.IsNullOrEmpty(exceptionFormat))
			{
				exceptionFormat = "{0}";
			}
			try
			{
				action();
			}
			catch (Exception exception)
			{
				Logger.Log.Error(exceptionFormat, exception);
				Bootstrapper.WriteTraceHandler?.Invoke(exception);
				if (rethrow)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Builds the IBranding for a brand by reflection. It throws InvalidOperationException when
		/// ClientBranding has no item for the brand and KeyNotFoundException when BrandingsByBrand
		/// lacks it. It throws ArgumentOutOfRangeException when the mapped type has no public
		/// constructor taking a single ClientBrandingItem.
		/// </summary>
		public IBranding GetBrandingForBrand(MiviNor.Enumerations.Enum.Brand brand)
		{
			var brandingItem = ClientBranding.Instance.Brands.First(x => x.Brand == brand);

			var constructorInfo = BrandingsByBrand[brand].GetConstructor(new[] { typeof(ClientBrandingItem) });

			if (constructorInfo == null)
				throw new ArgumentOutOfRangeException("brand" ,"No branding for brand " + brand);

			return (IBranding) constructorInfo.Invoke(new object[] { brandingItem });

		}
        #region Disclaimer

        /// <summary>
        /// Returns the source's task, which the user agreement view model receives and is expected
        /// to complete when the agreement closes. From the splash screen with no licences, the
        /// method returns an already-completed task and shows nothing. From elsewhere it shows the
        /// agreement even when there are no licences.
        /// </summary>
        public virtual Task ShowDisclaimer(bool fromSplashScreen)
		{
			var taskCompletionSource = new TaskCompletionSource<bool>();
			var viewModel = new UserAgreementViewModel(this, Container.Resolve<UserAccountController>(),
				taskCompletionSource, fromSplashScreen);
            if (fromSplashScreen && !viewModel.AllLicences.Any())
            {
                // no licenses
                return TaskHelper.CompletedTask;
            }
			ShowDisclaimer(viewModel);
			return taskCompletionSource.Task;
		}

	    /// <summary>
	    /// Everything abstract from here on is implemented by the platform subclass. The base calls
	    /// these only after building the mobile model, and the callers choose the thread.
	    /// </summary>
	    public abstract void ShowPopupWithTextfield(IPopupWithTextfieldAndErrorModel addUserContactViewModel);

	    public abstract void ShowAddOrderItemFreeform(AddFreeformItemViewModel addOrderItemFreeform);

	    public abstract void ShowTaskManager(TaskManagerViewModel taskManager);
	    public abstract void ShowReportProblemViewModel(ReportProblemViewModel reportProblemViewModel);
	    protected abstract void ShowTextboxDialog(TextboxDialogMobileViewModel obj);
	    public abstract void ShowListFreeFormConnections(ListFreeFormConnectionsMobileViewModel viewModel);
	    public abstract Task<bool> RequestFileWritePermission();
	    protected abstract void ShowCustomToolAssembliesPopupMessage(CustomToolAssembliesMobileViewModel customToolAssembliesMobileViewModel);
	    public abstract void ShowResultDisplay(ResultDisplayViewModel viewModel);
	    protected abstract void ShowHierarchicalResultDisplay(HierarchicalResultDisplayMobileViewModel mobileViewModel);
	    protected abstract void ShowSelectSoldToShipToAccount(SelectSoldToShipToAccountMobileViewModel viewModel);
	    public abstract void ShowRequestCustomToolDialog(CustomToolsMobile.RequestCustomToolMobileViewModel requestCustomToolViewModel);
	    public abstract void ShowCustomToolsWebUi(CustomToolsViewModel customToolsViewModel);
	    protected abstract void ShowMyToolDetails(ToolAssemblyDetailViewModel myToolDetailViewModel);
	    protected abstract void ShowExportJobPopup(ExportContainerMobileViewModel containerMobileViewModel);
	    protected abstract void ShowAddToolToDialog(IAddToolToMobileViewModel addToolToViewModel);
	    public abstract void ShowDisclaimer(UserAgreementViewModel viewModel);
	    public abstract void ShowEditMachine(EditMachineViewModel editMachineViewModel);
	    protected abstract void ShowAvailabilityPopup(AvailabilityPresenter.Model model);
	    public abstract void ShowFeaturePageScreen(FeaturePagePresenter.Model model);
        public abstract void ShowSequencePageScreen(FeatureSequencePagePresenter.Model model);
	    protected abstract Task<bool> ShowPaymentAccountSignInPopup(PaymentAccountSignInPresenter.Model model);
	    protected abstract void ShowSelectPurchasingAccount(SelectPurchasingAccountTypeViewModel viewModel);
	    protected abstract void ShowNoOrderShoppingCart(NoOrderShoppingCartMobileViewModel viewModel);
	    public abstract void ShowSelectAccountType(AccountTypeViewModel accountTypeViewModel);
	    public abstract void ShowRequestQuoteWithoutSoltetor(RequestQuoteWithoutSoltetorMobileViewModel viewModel);
	    public abstract void ShowProceedToCheckout(ProceedToCheckoutMobileViewModel viewModel);
	    protected abstract void ShowTabbedScreen(TabbedViewModelBase tabbedViewModel);
	    public abstract void ShowChangeEmailAddressPopup(ChangeEmailAddressViewModel viewModel);
	    public abstract void ShowToolBossInventoriesPopup(ToolBossInventoriesViewModel viewModel);
	    protected abstract void ShowUserNotifications(UserMessagingCenterPresenter.Model model);
        public abstract Task<ProxyAuthenticationResult> RequireProxyAuthentication(string message);
		protected abstract void ShowIncompleteAssemblyView(TaskCompletionSource<bool?> taskCompletionSource);
        protected abstract void ShowOrderDetailsPopupScreen(ShoppingCartPresenter.Model model);
        protected abstract void ShowShoppingCart(Task<ShoppingCartPresenter.Model> model, string loadingShoppingCart);


        #endregion

		#region Screens

        #region Abstract Screens

        public abstract void OpenDownloadedFile (string file);
        public abstract void ShareDownloadedFile(string file);

        public abstract void ShowTreeScreen(TreeViewUIModel model);

        public abstract void ShowProductViewScreen(Task<ProductViewModel> model);

		public abstract void ShowProductViewPopupScreen(Task<ProductViewModel> model);

		public abstract void ShowAssemblyViewScreen(Task<AssemblyViewPresenterModel> model);

        public abstract void ShowNotificationScreen(NotificationScreenViewModel notificationViewModel);
	    
	    /// <summary>
	    /// Every loading display in this class goes through this method. The generic overload below
	    /// forwards to it and hands back the caller's own task.
	    /// </summary>
	    public abstract Task StartLoading(Task task, string loadingText = null);

	    public  abstract void ShowJobListScreen(Task<IListJobsModelBase> model, string loadingMessage = null);

        protected abstract void ShowMachinesListScreen(MachinesListPresenter.Model model);
		
		protected abstract void ShowMyTools(MyToolsMobileViewModel model);

	    protected abstract void ShowMyWorkholdings(MyWorkholdingMobileViewModel mobileViewModel);
	    
		protected abstract void ShowFindCustomer(FindCustomerMobileViewModel findCustomerMobileViewModel);
        public abstract void ShowJobSendToPopup(ISendToModel sendToModel);

		protected abstract void ShowLoading(Task task);
		/// <summary>
		/// Used by the popup handler wrappers to move each show onto the UI thread.
		/// </summary>
		public abstract void InvokeOnUiThread(Action action);

        public abstract void ShowQuickSearch(QuickSearchMobileViewModel model);

        protected abstract void ShowRankingPropertiesScreen(RankingPropertiesMobileViewModel mobileViewModel);
        public abstract void ShowToolItemsByRankScreen(ToolItemsByRankMobileViewModel mobileViewModel);
        public abstract void ShowAdapterAdvisorResults(AdapterAdvisorResultsMobileViewModel mobileViewModel);
		
        public abstract void ShowStartScreen(Task<StartScreenPresenter.Model> model);

		protected abstract void ShowAboutPopup(AboutDialogPresenter.Model model);
        protected abstract void ShowFeedsAndSpeedsForGrooving(Task<GroovingFeedsAndSpeedsPresenter.Model> groovingViewModel);
        protected abstract void ShowFeedsAndSpeedsForTurning(Task<TurningFeedsAndSpeedsPresenter.Model> turningFeedViewModel);
        protected abstract void ShowFeedsAndSpeedsForRotatingBoring(Task<RotatingBoringFeedsAndSpeedsPresenter.Model> rotatingBoringFeedViewModel);
        protected abstract void ShowFeedsAndSpeedsForIndexableDrills(Task<IndexableDrillsFeedsAndSpeedsPresenter.Model> indexableDrillFeedViewModel);
		protected abstract void ShowFeedsAndSpeedsForModularDrills(Task<ModularDrillsFeedsAndSpeedsPresenter.Model> modularDrillFeedViewModel);
        protected abstract void ShowFeedsAndSpeedsForSolidDrills(Task<SolidDrillsFeedsAndSpeedsPresenter.Model> solidDrillFeedViewModel);
		protected abstract void ShowFeedsAndSpeedsForIndexableMill(Task<IndexableMillFeedsAndSpeedsPresenter.Model> indexableFeedViewModel);
        protected abstract void ShowFeedsAndSpeedsForSolidEndMill(Task<SolidEndMillsFeedsAndSpeedsPresenter.Model> solidEndFeedViewModel);
        protected abstract void ShowFeedsAndSpeedsForTaps(Task<TapFeedsAndSpeedsPresenter.Model> model);
		protected abstract void ShowFeedsAndSpeedsForThreadMills(Task<ThreadMillsFeedsAndSpeedsPresenter.Model> threadMillsModel);
		protected abstract void ShowFeedsAndSpeedsForReamer(Task<ReamerFeedsAndSpeedsPresenter.Model> model);
		protected abstract void ShowFeedsAndSpeedsForIndexableThreadMills(Task<IndexableThreadMillFeedsAndSpeedsPresenter.Model> model);
	    protected abstract void ShowFeedsAndSpeedsForThreading(Task<ThreadingFeedsAndSpeedsPresenter.Model> viewModel);
	    protected abstract void ShowFeedsAndSpeedsForGeneric(Task<GenericFeedsAndSpeedsPresenter.Model> viewModel);

        public abstract void ShowForgotPasswordPopupScreen(ResetPasswordMobileViewModel model);
        protected abstract void ShowSignInPopup(SignInMobileViewModel mobileViewModel);
        protected abstract void ShowChangePasswordPopup(ChangePasswordMobileViewModel mobileViewModel);
        protected abstract void ShowRegisterPopup(CreateAccountMobileViewModel mobileViewModel);

	    public abstract Task ShowSendEmailDialog(SendEmailModel model);

        #endregion

		#region User Initiated Actions

        public abstract void SendEmail(string address, string topic, string text);
        public abstract void OpenUrl(string url);
        public abstract void OpenInAppBrowser(WebBrowserViewModel webBrowserViewModel);
		public abstract Task DownloadImageToCache(string url);

        public abstract void AppRestart();

	    public abstract void ShowSendToResultMessages(ISendToResultMessages dalViewModel);

	    /// <summary>
	    /// Starts the data layer's industry solution search on a long-running task and returns at
	    /// once. The returned task does not track that search or its errors.
	    /// </summary>
	    public Task ShowIndustrySolutions()
		{
			var controller = _container.Resolve<SearchController>();
			TaskHelper.StartNewLongRunning(() => controller.StartIndustrySolution());
			return TaskHelper.CompletedTask;
		}

		/// <summary>
		/// Same pattern as ShowIndustrySolutions, for the custom tool search.
		/// </summary>
		public Task ShowCustomToolSearch()
		{
			var controller = _container.Resolve<SearchController>();
			TaskHelper.StartNewLongRunning(() => controller.StartCustomTool());
			return TaskHelper.CompletedTask;
		}
		
		/// <summary>
		/// The feature tree screen gets the presenter's model plus a CalculatedModel that is cast
		/// to the tree interface once it finishes. If the presenter's task faults, reading Result
		/// in that continuation rethrows, so the UI task faults as well.
		/// </summary>
		public virtual void ShowFeatureTree(MachiningFeatureNodeListViewModel viewModel)
		{
			var model = _container.Resolve<FeatureTreePresenter>().CreateModel(viewModel);
			var treeViewModel = new TreeViewUIModel(model)
			{
				LoadingMessage = model.LoadingMessage,
				CalculatedModel = TaskHelper.ContinueWithSynchronously(model.CalculatedModel, x => (ITreeViewCalculatedModel)x.Result)
			};
			ShowTreeScreen(treeViewModel);
		}

		public virtual void ShowFeatureTree(IFeatureSourceInfo node)
		{
			var model = _container.Resolve<FeatureTreePresenter>().CreateModel(node);
			var treeViewModel = new TreeViewUIModel(model)
			{
				LoadingMessage = model.LoadingMessage,
				CalculatedModel = TaskHelper.ContinueWithSynchronously(model.CalculatedModel, x => (ITreeViewCalculatedModel)x.Result)
			};
			ShowTreeScreen(treeViewModel);
		}

		/// <summary>
		/// async void, so callers cannot await it and it returns as soon as the screen switch check
		/// starts. A refused switch leaves the current screen as it is.
		/// </summary>
		public async void ShowFeaturePage(IFeatureItemsLeafSourceInfo featureLeafNode)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new FeaturePageScreenArguments()))
			{
				return;
			}
			var model = _container.Resolve<FeaturePagePresenter>().CreateModel(featureLeafNode);
			ShowFeaturePageScreen(model);
		}

		public async void ShowFeaturePage(MachiningFeaturePageViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new FeaturePageScreenArguments()))
			{
				return;
			}
			var model = _container.Resolve<FeaturePagePresenter>().CreateModel(dalViewModel);
			ShowFeaturePageScreen(model);
		}

		/// <summary>
		/// Shows the sequence groups of a feature strategy as a tree, with the same
		/// cast-on-completion wrapping used by ShowFeatureTree.
		/// </summary>
		public void ShowFeatureSequenceGroups(IMachiningFeatureStrategy featureStrategy)
		{
			var model = _container.Resolve<FeatureSequenceGroupListPresenter>().CreateModel(featureStrategy);
			var treeViewModel = new TreeViewUIModel(model)
			{
				LoadingMessage = model.LoadingMessage,
				CalculatedModel = TaskHelper.ContinueWithSynchronously(model.CalculatedModel, x => (ITreeViewCalculatedModel)x.Result)
			};
			ShowTreeScreen(treeViewModel);
		}

		public void ShowFeatureSequenceList(IMachiningSequenceGroup sequenceGroup)
		{
			var model = _container.Resolve<FeatureSequenceListPresenter>().CreateModel(sequenceGroup);
			var treeViewModel = new TreeViewUIModel(model)
			{
				LoadingMessage = model.LoadingMessage,
				CalculatedModel = TaskHelper.ContinueWithSynchronously(model.CalculatedModel, x => (ITreeViewCalculatedModel)x.Result)
			};
			ShowTreeScreen(treeViewModel);
		}

		public void ShowFeatureSequencePage(MachiningSequencePageViewModel viewModel)
		{
			var model = _container.Resolve<FeatureSequencePagePresenter>().CreateModel(viewModel);
			ShowSequencePageScreen(model);
		}

		public void ShowFeatureSequencePage(IMachiningFeatureSequence sequence)
		{
			var model = _container.Resolve<FeatureSequencePagePresenter>().CreateModel(sequence);
			ShowSequencePageScreen(model);
		}

		/// <summary>
		/// Turns the data layer's sign-in view model into a presenter model for the platform popup.
		/// The registered ShoppingCartSignInViewModel handler calls this on the UI thread.
		/// </summary>
		public Task<bool> ShowPaymentAccountSignInPopup(ShoppingCartSignInViewModel shoppingCartSignInViewModel)
		{
			var model = _container.Resolve<PaymentAccountSignInPresenter>().CreateModel(shoppingCartSignInViewModel);
			return ShowPaymentAccountSignInPopup(model);
		}

		/// <summary>
		/// Runs the data layer's sign-in dialog on a worker thread. The result reports whether
		/// e-commerce credentials now exist for the order's brands and purchasing account, so
		/// cancelling the dialog without signing in yields false.
		/// </summary>
		public async Task<bool> ShowPaymentAccountSignInPopup(IOrder order)
		{
			await Task.Factory.StartNew(() =>
			{
				ShoppingCartSignInViewModel.ShowSignInDialog(ApplicationContext, order, false, null);
			});
			return IsUserLoggedInEcommerce(order);
		}

		public virtual async Task ShowNoOrderShoppingCart(NoOrderShoppingCartViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(null)))
			{
				return;
			}
			// Resets the header before the no-order cart replaces the current screen.
			PresentationController.ResetActivityHeaderViewModel();
			var viewModel = _container.Resolve<NoOrderShoppingCartMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowNoOrderShoppingCart(viewModel);
		}

		public virtual async Task ShowRequestQuoteWithoutSoltetor(RequestQuoteWithoutSoltetorViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(null)))
			{
				return;
			}
			var viewModel = _container.Resolve<RequestQuoteWithoutSoltetorMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowRequestQuoteWithoutSoltetor(viewModel);
		}

		public virtual async Task ShowProceedToCheckout(ProceedToCheckoutViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(null)))
			{
				return;
			}
			var viewModel = _container.Resolve<ProceedToCheckoutMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowProceedToCheckout(viewModel);
		}

		/// <summary>
		/// ShowShoppingCart, ShowReviewOrder and ShowConfirmOrder all use the same presenter and
		/// differ only in mode and loading text: ShoppingCart with LoadingShoppingCart, ReviewOrder
		/// with ReviewingTheOrder, ConfirmOrder with SubmittingTheOrder. The model task is passed
		/// unfinished so the platform can show that text while it loads.
		/// </summary>
		public virtual async Task ShowShoppingCart(IOrder order)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(order)))
			{
				return;
			}
			var presenter = _container.Resolve<ShoppingCartPresenter>();
			ShowShoppingCart(presenter.CreateModelAsync(order, ShoppingCartMode.ShoppingCart, false), ClientLocalizableResources.Resource.LoadingShoppingCart);
		}

		public virtual async Task ShowShoppingCart(OrderDetailsViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(dalViewModel.Order)))
			{
				return;
			}
			var presenter = _container.Resolve<ShoppingCartPresenter>();
			ShowShoppingCart(presenter.CreateModelAsync(dalViewModel, false), ClientLocalizableResources.Resource.LoadingShoppingCart);
		}

		public virtual async Task ShowReviewOrder(IOrder order)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(order)))
			{
				return;
			}
			var presenter = _container.Resolve<ShoppingCartPresenter>();
			ShowShoppingCart(presenter.CreateModelAsync(order, ShoppingCartMode.ReviewOrder, false), ClientLocalizableResources.Resource.ReviewingTheOrder);
		}

		public virtual async Task ShowConfirmOrder(IOrder order)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ShoppingCartScreenArguments(order)))
			{
				return;
			}
			var presenter = _container.Resolve<ShoppingCartPresenter>();
			ShowShoppingCart(presenter.CreateModelAsync(order, ShoppingCartMode.ConfirmOrder, false), ClientLocalizableResources.Resource.SubmittingTheOrder);
		}

		/// <summary>
		/// Resolves Activity from the container rather than through the cached property.
		/// </summary>
		private bool IsUserLoggedInEcommerce(IOrder order)
		{
			return _container.Resolve<Activity>().UserAccountActions.GetEcommerceLoginCredentials(order.Info.Brands, order.Info.PurchasingAccountInfoExt) != null;
		}

		/// <summary>
		/// Uses the same OrderManagementScreenArguments as ShowMyShop, so the screen switch manager
		/// sees both as the same kind of screen.
		/// </summary>
		public virtual async Task ShowOrderManagement(OrdersManagementViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new OrderManagementScreenArguments()))
			{
				return;
			}
			var viewModel = _container.Resolve<CartManagementMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowTabbedScreen(viewModel);
		}

		public virtual async Task ShowMyShop(MyShopDetailsViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new OrderManagementScreenArguments()))
			{
				return;
			}
			var viewModel = _container.Resolve<MyShopMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowTabbedScreen(viewModel);
		}

		/// <summary>
		/// No screen switch check, because this opens as a popup over the current screen. A null
		/// model ends silently. IsPopup is set so NewScreenPushedHandler does not make this cart
		/// the CurrentViewModel.
		/// </summary>
		public async Task ShowOrderDetails(OrderDetailsViewModel dalViewModel)
		{
			var presenter = _container.Resolve<ShoppingCartPresenter>();
			var model = presenter.CreateModelAsync(dalViewModel, false);
			await StartLoading(model, ClientLocalizableResources.Resource.LoadingSubmittedOrder);
			var result = await model;
			if (result == null)
				return;

			result.IsPopup = true;
			ShowOrderDetailsPopupScreen(result);
		}

		/// <summary>
		/// Queues the view on the UI thread and returns at once. The task completes with the
		/// nullable answer only when the platform sets the source.
		/// </summary>
		public virtual Task<bool?> ShowIncompleteAssemblyView()
		{
			var taskCompletionSource = new TaskCompletionSource<bool?>();
			TaskHelper.BeginInvokeOnUIThread(() => ShowIncompleteAssemblyView(taskCompletionSource));
			return taskCompletionSource.Task;
		}

		public void ShowUserNotifications()
		{
			var model = _container.Resolve<UserMessagingCenterPresenter>().CreateModel();
			// Stored before showing, so the model is reachable through MessagingCenterViewModel
			// while the screen is up.
			MessagingCenterViewModel = model;
			ShowUserNotifications(model);
		}

		/// <summary>
		/// Fire-and-forget on a worker thread; it asks the service client to behave as if the
		/// session had expired.
		/// </summary>
		public void ExpireSession()
		{
			Task.Factory.StartNew(() =>
			{
				_container.Resolve<IMiviNorClient>().BaseServiceClient.SimulateSessionExpired();
			});
		}

		/// <summary>
		/// The base version shows nothing and answers true immediately. SetResult throws if the
		/// source was already completed.
		/// </summary>
		public virtual void ShowSessionExpiredPopup(TaskCompletionSource<bool> taskCompletion)
		{
			taskCompletion.SetResult(true);
		}

		/// <summary>
		/// After the switch check, it clears the search controller's update flag and navigation
		/// history. It then builds a root node from the current brand, its root node id and the
		/// brand's filter setting, adds the job's material filter, and shows the tree with
		/// navigation reset. If any of the client's initialization tasks are still running, the
		/// work moves to a worker task shown with a loading.
		/// </summary>
		public virtual async Task ShowTreeRootPage()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new TreeRootScreenArguments()))
			{
				return;
			}
			PresentationController.__searchController.ResetUpdateActiveViewModelFlag_();
			PresentationController.__searchController._toolItemNodeViewModel?.ClearLastNavigationHistory();

			var client = Container.Resolve<ToolSelectionClient>();
			Func<Task> showTreeAction = async () =>
			{
				var rootNode = client.GetRootNodeId(CurrentBrand);
				var canShowFilters = DalBranding.SelectedBrand.CanShowFiltersOnRootPage;
				var rootNodeSourceInfo = new TreeItemsRootNodeSourceInfo(CurrentBrand, null, rootNode, canShowFilters);
				AddMaterialFilterFromJobIfNeeded(rootNodeSourceInfo);
				await ShowTree(rootNodeSourceInfo, true);
			};

			if (client._initializationTasks.Any(x => !x.Value.IsCompleted))
			{
				await StartLoading(Task.Factory.StartNew(() =>
				{
					showTreeAction();
				}));
			}
			else
			{
				await showTreeAction();
			}
		}

	    /// <summary>
	    /// Sets FilterList only when the user, current job, job info, material and material info
	    /// are all present and the material group name is non-empty. Otherwise the node keeps its
	    /// existing filters.
	    /// </summary>
	    private void AddMaterialFilterFromJobIfNeeded(TreeItemsRootNodeSourceInfo treeNode)
		{
			if (User != null)
			{
				if (User.CurrentJob != null && User.CurrentJob.Info != null)
				{
					var jobInfo = User.CurrentJob.Info;
					if (jobInfo.Material != null && jobInfo.Material.Info != null)
					{
						if (!string.IsNullOrEmpty(jobInfo.Material.Info.GroupName))
						{
							treeNode.FilterList = EditJobTabPresenter.Model.GenerateFiltersWithMaterial(
								CurrentBranding.BrandingItem, jobInfo.Material);
						}
					}
				}
			}
		}

		/// <summary>
		/// Passes the still-running assembly creation task, so the assembly screen's switch check
		/// and model creation can start before the assembly exists.
		/// </summary>
		public virtual Task CreateToolAssemblyAndShow(CreateToolAssemblyTask.AddToJobModel node)
		{
			return ShowAssemblyView(CreateToolAssemblyModel(node));
		}

		protected Task<IToolAssembly> CreateToolAssemblyModel(CreateToolAssemblyTask.AddToJobModel addToJobModel)
		{
			Logger.Log.Debug("Create Tool Assembly Model");
			var createToolAssemblyTask = _container.Resolve<CreateToolAssemblyTask>();
			return createToolAssemblyTask.AddToJob(addToJobModel);
		}

		public virtual async Task ShowAssemblyView(IToolAssembly toolAssembly)
		{
			// Wraps an existing assembly in a completed task to reuse the task-based overload.
			await ShowAssemblyView(TaskHelper.FromResult(toolAssembly));
		}

		/// <summary>
		/// async void: the switch check uses the view model's current assembly, and the model is
		/// built on a long-running task that the platform receives unfinished.
		/// </summary>
		public async void ShowAssemblyView(ToolAssemblyPageViewModel viewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new AssemblyViewScreenArguments(TaskHelper.FromResult<IToolAssembly>(viewModel.GetCurrentAssembly()))))
			{
				return;
			}
			var presenter = _container.Resolve<AssemblyViewPresenter2>();
			var calculatedModel = TaskHelper.StartNewLongRunning(() => presenter.CreateModel(viewModel));
			ShowAssemblyViewScreen(calculatedModel);
		}

		public virtual void ShowTree(long treeNodeId)
		{
			// Converts the id to a tree item for the current brand. The task returned by the async
			// overload is not awaited.
			ShowTree(MiviNor.CommonMobile.DalExtensions.TreeItemHelper.TreeItemFromId(treeNodeId, CurrentBrand));
		}

		/// <summary>
		/// Root nodes first make sure a temporary job and tool assembly exist. With
		/// resetNavigation, it creates a fresh temporary assembly, resets navigation, records the
		/// root as a history page and returns without building a tree model here. Errors in that
		/// block are logged and the method falls through to the normal path. Every other node
		/// builds its model asynchronously and passes the wrapped, unfinished model to
		/// ShowTreeScreen.
		/// </summary>
		public virtual async Task ShowTree(TreeItemsNodeSourceInfo treeItemsNodeSourceInfo, bool resetNavigation = false)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new TreeScreenArguments(treeItemsNodeSourceInfo)))
			{
				return;
			}
			TreeViewPresenter2.Model result;
	        Task<TreeViewModel> oldModelTask;
			if (treeItemsNodeSourceInfo is TreeItemsRootNodeSourceInfo)
			{
				Logger.Log.Info("ShowTreeRootPage");
				_createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(User);

				try
				{
					if (resetNavigation)
					{
						var assembly = _createTempToolAssemblyTask.CreateTempToolAssembly(User);
						_createTempToolAssemblyTask.ResetNavigation(User);
						((SearchController)Activity.SearchActions)._currentSearchType = SearchController.SearchType.FixtureAndWorkholding;
						User.CurrentJob.CurrentToolAssembly.CurrentNavigationHistory.AddHistoryPage(treeItemsNodeSourceInfo);
						return;
					}
				}
				catch (Exception ex)
				{ 
				    	Logger.Log.Error("Error in ShowTree.StartBuildingNew "+ ex);
				}
			}

			((SearchController)Activity.SearchActions)._currentSearchType = SearchController.SearchType.FixtureAndWorkholding;
			result = _container.Resolve<TreeViewPresenter2>().CreateModelAsync(treeItemsNodeSourceInfo);
			oldModelTask = result.CalculatedModel;

			ShowTreeScreen(ConvertTreeViewModelToUi(result.LoadingMessage, oldModelTask,result));
		}

		/// <summary>
		/// Wraps a tree model and its pending calculation into the UI model. The conversion runs
		/// synchronously on completion of the calculation.
		/// </summary>
		TreeViewUIModel ConvertTreeViewModelToUi(string loadingMessage, Task<TreeViewModel> oldModel, ModelBase modelBase)
		{
			return new TreeViewUIModel(modelBase)
			{
				LoadingMessage = loadingMessage,
				CalculatedModel = TaskHelper.ContinueWithSynchronously(oldModel, x => ConvertTreeViewSubmodelToUi(x)),

			};
		}

		/// <summary>
		/// Reading Result rethrows when the calculation faulted, so the UI model's task faults in
		/// the same case.
		/// </summary>
		ITreeViewCalculatedModel ConvertTreeViewSubmodelToUi(Task<TreeViewModel> oldModelTask)
		{
			var result =  oldModelTask.Result;
			if (result == null) return null;
			return result;
		}

		/// <summary>
		/// async void: the product page model is created asynchronously from the tree leaf after
		/// the switch check passes.
		/// </summary>
		public virtual async void ShowProductView(TreeItemsLeafSourceInfo treeItemsLeafSourceInfo)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ProductViewScreenArguments(treeItemsLeafSourceInfo)))
			{
				return;
			}
			var calculatedModel = _container.Resolve<ProductViewPresenter3>()
				.CreateModelAsync(treeItemsLeafSourceInfo);
			ShowProductViewScreen(calculatedModel);
		}

		/// <summary>
		/// Builds the product model from an artwork page view model on a long-running task, without
		/// a screen switch check.
		/// </summary>
		public virtual void ShowProductView(ToolItemArtworkPageViewModel viewModel)
		{
			var presenter = _container.Resolve<ProductViewPresenter3>();

			var task = TaskHelper.StartNewLongRunning(() => presenter.CreateModel(viewModel));
			ShowProductViewScreen(task);
		}

		/// <summary>
		/// Registered for artwork details popups. ChildViewModel must be a
		/// ToolItemArtworkPageViewModel; otherwise the cast fails inside the task and the popup
		/// receives a faulted model.
		/// </summary>
		void ShowProductViewDetails(ArtworkDetaislViewModel dalViewModel)
		{
			var presenter = _container.Resolve<ProductViewPresenter3>();
			var task = TaskHelper.StartNewLongRunning(() => presenter.CreateModel((ToolItemArtworkPageViewModel)dalViewModel.ChildViewModel));
			ShowProductViewPopupScreen(task);
		}

		public virtual async void ShowRelatedProductView(TreeItemsLeafSourceInfo treeItemsLeafSourceInfo)
		{
			// Dereferences the user's current job, so it needs a current job with a current tool
			// assembly.
			if (!await _screenSwitchManager.AboutToShowNewScreen(new RelatedProductViewScreenArguments(User.CurrentJob.CurrentToolAssembly, treeItemsLeafSourceInfo)))
			{
				return;
			}
			var calculatedModel = _container.Resolve<ProductViewPresenter3>()
				.CreateModelAsync(treeItemsLeafSourceInfo);
			ShowProductViewScreen(calculatedModel);
		}


		/// <summary>
		/// Hands the unfinished model to the screen, then awaits it. The returned task completes
		/// only once the model is built and faults if the model does.
		/// </summary>
		public virtual async Task ShowAssemblyView(Task<IToolAssembly> toolAssembly)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new AssemblyViewScreenArguments(toolAssembly)))
			{
				return;
			}
			var calculatedModel = _container.Resolve<AssemblyViewPresenter2>().CreateModelAsync(toolAssembly);
			ShowAssemblyViewScreen(calculatedModel);
		    await calculatedModel;
        }

		/// <summary>
		/// Bootstrapper may return null, in which case nothing is shown. Otherwise the screen is
		/// queued on the UI thread.
		/// </summary>
		public virtual void ShowNotification(object message)
		{
			var notificationScreenViewModel = Bootstrapper.CreateNotificationScreenViewModel(message);
			if (notificationScreenViewModel != null)
			{
				TaskHelper.BeginInvokeOnUIThread(() => ShowNotificationScreen(notificationScreenViewModel));
			}
		}

		/// <summary>
		/// Forwards to the non-generic overload, ignores that overload's own task and returns the
		/// caller's task, so callers can await a typed result. ShowOrderDetails uses it that way.
		/// </summary>
		public Task<T> StartLoading<T>(Task<T> task, string loadingText = null)
		{
			StartLoading((Task)task, loadingText);
			return task;
		}

        /// <summary>
        /// Builds the tabbed preferences screen from a data layer view model. The parameterless
        /// overload below only asks the data layer's user management actions to start.
        /// </summary>
        public void ShowUserPreferencesScreen(UserManagementViewModel viewModel)
        {
        	var model = new UserPreferencesMobileViewModel(this);
			model.Initialize(viewModel);
            ShowTabbedScreen(model);
        }

        public void ShowUserPreferencesScreen()
		{
			Activity.UserManagementActions.ShowUserManagement();
		}

        /// <summary>
        /// Runs on a worker thread: it creates a job from an empty JobInfo and opens its
        /// information subview on the UI thread. Failures go to Bootstrapper.HandleException and
        /// make the task's result null instead of faulting.
        /// </summary>
        public virtual Task ShowJobAddScreen()
        {
            return Task.Factory.StartNew(() =>
                {
                    try
                    {
                        Logger.Log.Info("Creating new job");
                        var job = User.AddJob(new JobInfo(), false);
                        Logger.Log.Info(string.Format("Job created, Id:{0}",job.Info.Id));

                        TaskHelper.InvokeOnUIThread(() => ShowJobEditScreen(job, EditJobSubviewType.JobInformation));
                        
                        return job;
                    }
                    catch(Exception ex)
                    {
                        Bootstrapper.HandleException(ex);
                        return null;
                    }
                });
        }

        /// <summary>
        /// Selects the job in the management view model, then starts editing the part named by the
        /// subview type. Any other enum value only changes the selection. It always returns a
        /// completed task.
        /// </summary>
        public virtual Task ShowJobEditScreen(IJob job, EditJobSubviewType editJobSubviewType)
		{
			_jobManagementViewModel.SelectedJob = new JobItemViewModel(job, null, null, null);
			switch (editJobSubviewType)
			{
				case EditJobSubviewType.JobInformation:
					job.StartEditing();
					break;
				case EditJobSubviewType.Features:
					job.StartEditingFeatures(false);
					break;
				case EditJobSubviewType.WorkholdingList:
					job.StartEditingWorkholdingAssemblies();
					break;
				case EditJobSubviewType.ToolList:
					job.StartEditingToolAssemblies();
					break;
			}

			return TaskHelper.CompletedTask;
		}

		/// <summary>
		/// The switch check runs first, so a guest who declines to sign in is refused after the
		/// switch was already approved.
		/// </summary>
		public virtual async Task ShowJobListScreen()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ListJobsScreenArguments()))
			{
				return;
			}
            if (!await ForceUserToLogIn())
                return;

		    Activity.JobActions.ShowJobManagement();
		}

		public virtual async Task ShowJobListScreen(JobManagementViewModel dalViewModel)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ListJobsScreenArguments()))
			{
				return;
			}
            if (!await ForceUserToLogIn())
                return;

			var presenter = _container.Resolve<ListJobsPresenter>();
			ShowJobListScreen(presenter.CreateModelAsync(dalViewModel));
		}

        /// <summary>
        /// A signed-in user passes at once without any popup.
        /// </summary>
        async Task<bool> ForceUserToLogIn()
        {
            if (User.IsGuest)
            {
                // force login
                await ShowSignInPopup();

                // still guest - return false (and everything else will stop)
                if (User.IsGuest)
                    return false;
            }

            return true;
        }

		/// <summary>
		/// After the switch check and login, it opens the page by clicking the task menu's My Shop
		/// button. This needs Activity.TaskMenuBar to be a TaskMenuBarController.
		/// </summary>
		public virtual async Task ShowMachines()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new MachinesListScreenArguments()))
			{
				return;
			}

			if (!await ForceUserToLogIn())
				return;

			((TaskMenuBarController)Activity.TaskMenuBar)._myShopButtonItem.ClickAction(null);
		}

	    /// <summary>
	    /// Only announces the screen to the switch manager and ignores its answer.
	    /// </summary>
	    public virtual async Task ShowMyTools()
        {
            await _screenSwitchManager.AboutToShowNewScreen(new MyToolsScreenArguments());
        }

		public virtual void ShowMyTools(MyToolsLibraryViewModel viewModel)
		{
			
        }

	    public async Task ShowMyWorkholdings()
	    {
            await _screenSwitchManager.AboutToShowNewScreen(new MyWorkholdingsScreenArguments());
		}

		/// <summary>
		/// Closes the current view model for the workholdings screen before showing it. The task
		/// returned by that close is not awaited.
		/// </summary>
		public virtual void ShowMyWorkholdings(MyWorkholdingsViewModel viewModel)
        {
            _screenSwitchManager.CloseCurrentViewModel(new MyWorkholdingsScreenArguments());

            var mobileViewModel = _container.Resolve<MyWorkholdingMobileViewModel>();
            mobileViewModel.Initialize(viewModel);
            ShowMyWorkholdings(mobileViewModel);
        }

		public abstract Task ShowAdvancedMaterialDialogAsync(WorkpieceMaterialOptionsViewModel model);

		/// <summary>
		/// Before Initialize has resolved the manager, this returns a completed task instead of
		/// throwing.
		/// </summary>
		public Task CloseCurrentViewModel()
		{
			if (_screenSwitchManager == null)
				return TaskHelper.CompletedTask;
			return _screenSwitchManager.CloseCurrentViewModel();
		}

        /// <summary>
        /// The base version does nothing; subclasses override it to close the platform screen.
        /// </summary>
        public virtual void CloseCurrentScreen()
        {
            
        }
		/// <summary>
		/// Remembers the current screen arguments and closes the job on a long-running task. If a
		/// job is still current afterwards, closing was declined, so the previous arguments are
		/// restored and the user stays put. On success or on a logged error, the screen closes and
		/// the job list opens without being awaited.
		/// </summary>
		public virtual async void CloseCurrentJob()
		{
			var oldScreenArguments = CurrentScreenArguments;
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ListJobsScreenArguments()))
			{
				return;
			}
			try
			{
				// Uses the _activity field rather than the Activity property.
				await TaskHelper.StartNewLongRunning(() => _activity.JobActions.CloseCurrentJob());

				if (User.CurrentJob != null)
				{
					CurrentScreenArguments = oldScreenArguments;
					return;
				}
			}
			catch (Exception ex)
			{
				Bootstrapper.GetErrorTextAndLog(ex, "");
			}
			CloseCurrentScreen();
			ShowJobListScreen();
		}

		/// <summary>
		/// Waits for the sign-in task whatever its outcome. On the UI thread it then opens the
		/// start screen only if the user is no longer a guest.
		/// </summary>
		public Task ShowSignInPopupAndRedirectToStartScreenIfSucceeded()
        {
            return ShowSignInPopup().ContinueWithSynchronously(z =>
                {
                    TaskHelper.BeginInvokeOnUIThread(() =>
                    {
                        if (!User.IsGuest)
                            ShowStartScreen(true);
                    });
                });
        }

        public virtual void ShowInviteContactInWorkgroup(InviteUserInWorkGroupViewModel inviteUserInWorkGroupViewModel)
        {
        }

        #endregion
        #endregion

        /// <summary>
        /// The returned task is the dialog's own completion task, which yields the chosen
        /// recipient.
        /// </summary>
        public Task<IRecipientInfo> ShowFindCustomer(SoltetorSearchViewModel dalViewModel)
        {
            var viewmodel = new FindCustomerMobileViewModel(dalViewModel);
            ShowFindCustomer(viewmodel);
            return viewmodel.DialogCompletionTask;
        }

		/// <summary>
		/// DAL loadings are enabled before the data layer signs out, so overlays raised during
		/// sign-out show as loadings. Afterwards the overlay state is forced through
		/// OverlayLoadingChanged again, so a change the edge check would otherwise miss is still
		/// handled.
		/// </summary>
		public virtual async Task SignOut()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new SignOutScreenArguments()))
			{
				return;
			}
			await StartLoading(TaskHelper.StartNewLongRunning(() =>
			{
				ShowLoadingsFromDal = true;
				ActivityHeaderViewModel.SignOutSelected(null);
				ShowLoadingsFromDal = true;
				OverlayLoadingChanged(true);
			}, true, false, true, default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests()));
		}

		/// <summary>
		/// After the switch check and clearing the search update flag, CanLeaveAssemblyPage runs on
		/// a worker thread because it may ask the user. A refusal leaves the assembly page in
		/// place.
		/// </summary>
		public virtual async Task ShowQuickSearch()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new QuickSearchScreenArguments()))
			{
				return;
			}
			PresentationController.__searchController.ResetUpdateActiveViewModelFlag_();
			if (!await TaskHelper.StartNew<bool>(CanLeaveAssemblyPage))
			{
				return;
			}
			Activity.SearchActions.StartQuickSearch();
		}

		public virtual void ShowQuickSearch(QuickSearchViewModel dalViewModel)
		{
			var model = _container.Resolve<QuickSearchPresenter>().CreateModel(dalViewModel);
			ShowQuickSearch(model);
		}

		public void BuildUp(object obj)
		{
			// Lets the container inject dependencies into an object it did not create.
			_container.BuildUp(obj);
		}

		/// <summary>
		/// Refuses only when an assembly is pending addition to the job and the assembly actions
		/// say the user may not leave without adding it. A missing Activity or AssemblyActions
		/// counts as allowed.
		/// </summary>
		private bool CanLeaveAssemblyPage()
		{
			if (Activity?.AssemblyActions?.IsAssemblyPendingToAddToJob == true
				&& Activity?.AssemblyActions?.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob() == false)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Set by ContinueInitialization and cleared by the next ShowStartScreen, so only the start
        /// screen pushed during startup skips the switch check.
        /// </summary>
        private bool _skipAsyncCheckingFromStartScreen = false;

        public virtual async Task ShowStartScreen(bool refreshNotifications = true)
        {
            if (!_skipAsyncCheckingFromStartScreen)
            {
                if (!await _screenSwitchManager.AboutToShowNewScreen(new StartScreenArguments()))
                {
                    return;
                }
            }

            _skipAsyncCheckingFromStartScreen = false;

            // The start screen model is built synchronously and wrapped in a completed task for
            // the platform method.
            var startScreenModel = TaskHelper.FromResult(_container.Resolve<StartScreenPresenter>().CreateModel());

            Logger.Log.Debug($"WorkflowAggregatorBase ShowStartScreen: showing!");
            // Notification checking runs fire-and-forget, and its exceptions are swallowed, so a
            // failure never blocks the start screen.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Activity.ApplicationActions.CheckNotificationMessagesForUser();
                }
                catch (Exception)
                {
                }
            });

			this.ShowStartScreen(startScreenModel);
		}

        public virtual void ShowAboutPopup(AboutViewModel desktopModel)
        {
            // Converts the desktop About view model into the presenter model the platform popup
            // shows.
            var model = _container.Resolve<AboutDialogPresenter>().CreateModel(desktopModel);
            ShowAboutPopup(model);
        }

        /// <summary>
        /// Builds the related tree model on the calling thread and queues only the show on the UI
        /// thread.
        /// </summary>
        protected virtual void ConstructModelAndShowTreeForRelatedScreen(IToolAssembly toolAssembly, ItemsSourceInfo itemsSourceInfo)
        {
            var presenter = _container.Resolve<RelatedTreeViewPresenter2>();
            var calculatedModel = presenter.CreateModelAsync(toolAssembly, itemsSourceInfo);
            TaskHelper.BeginInvokeOnUIThread(() => ShowTreeScreen(ConvertTreeViewModelToUi(calculatedModel.LoadingMessage, calculatedModel.CalculatedModel, calculatedModel)));
        }

        /// <summary>
        /// Picks the presenter by the runtime type of the data view model; the first matching
        /// branch wins and no match shows nothing. The view model is cast to
        /// IFeedsAndSpeedsWithMobileProperties before any branch, so a view model without that
        /// interface throws InvalidCastException. Each presenter returns an unfinished model task
        /// that goes straight to its platform method.
        /// </summary>
        public virtual void ShowFeedsAndSpeeds(FeedsSpeedContainerViewModel containerViewModel)
        {
            var viewModel = containerViewModel.DataViewModel;
            var toolAssembly = ((IFeedsAndSpeedsWithMobileProperties)viewModel).ToolAssembly;

            if (viewModel is EndMillFeedsSpeedsViewModel)
            {
                var solidMillFeedAndSpeedPresenter = _container.Resolve<SolidEndMillsFeedsAndSpeedsPresenter>();

                ShowFeedsAndSpeedsForSolidEndMill(solidMillFeedAndSpeedPresenter.CreateModelAsync(toolAssembly, (EndMillFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is IndexableMillFeedsSpeedsViewModel)
            {
                var indexableMillFeedAndSpeedPresenter = _container.Resolve<IndexableMillFeedsAndSpeedsPresenter>();

                ShowFeedsAndSpeedsForIndexableMill(indexableMillFeedAndSpeedPresenter.CreateModelAsync(toolAssembly, (IndexableMillFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is DrillFeedsSpeedsViewModel)
            {
				var solidDrillFeedAndSpeedPresenter = _container.Resolve<SolidDrillsFeedsAndSpeedsPresenter>();
				ShowFeedsAndSpeedsForSolidDrills(solidDrillFeedAndSpeedPresenter.CreateModelAsync(toolAssembly, (DrillFeedsSpeedsViewModel)viewModel));
            }
			else if (viewModel is ModularDrillFeedsSpeedsViewModel)
			{
				var modularDrillFeedAndSpeedPresenter = _container.Resolve<ModularDrillsFeedsAndSpeedsPresenter>();
				ShowFeedsAndSpeedsForModularDrills(modularDrillFeedAndSpeedPresenter.CreateModelAsync(toolAssembly, (ModularDrillFeedsSpeedsViewModel)viewModel));
			}
            else if (viewModel is IndexableDrillFeedsSpeedsViewModel)
            {
				var indexableDrillFeedAndSpeedPresenter = _container.Resolve<IndexableDrillsFeedsAndSpeedsPresenter>();
	            ShowFeedsAndSpeedsForIndexableDrills(
		            indexableDrillFeedAndSpeedPresenter.CreateModelAsync(
			            toolAssembly,
			            (IndexableDrillFeedsSpeedsViewModel) viewModel));
            }
            else if (viewModel is TapFeedsSpeedsViewModel)
            {
                var tapFeedAndSpeedPresenter = _container.Resolve<TapFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForTaps(tapFeedAndSpeedPresenter.CreateModelAsync(toolAssembly, (TapFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is SolidThreadMillFeedsSpeedsViewModel)
            {
				var threadMillFeedAndSpeedPresenter = _container.Resolve<ThreadMillsFeedsAndSpeedsPresenter>();
				ShowFeedsAndSpeedsForThreadMills(
			            threadMillFeedAndSpeedPresenter.CreateModelAsync(
				            toolAssembly,
				            (SolidThreadMillFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is ReamerFeedsSpeedsViewModel)
            {
                var reamerFeedAndSpeedModel = _container.Resolve<ReamerFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForReamer(reamerFeedAndSpeedModel.CreateModelAsync(toolAssembly, (ReamerFeedsSpeedsViewModel)viewModel));
            }
			else if(viewModel is IndexableThreadMillFeedsSpeedsViewModel)
			{
				var indexableThreadMillFeedAndSpeedModel = _container.Resolve<IndexableThreadMillFeedsAndSpeedsPresenter>();
				ShowFeedsAndSpeedsForIndexableThreadMills(indexableThreadMillFeedAndSpeedModel.CreateModelAsync(toolAssembly, (IndexableThreadMillFeedsSpeedsViewModel)viewModel));
			}
            else if (viewModel is ThreadFeedsSpeedsViewModel)
            {
                var threadingPresenter = _container.Resolve<ThreadingFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForThreading(threadingPresenter.CreateModelAsync(toolAssembly, (ThreadFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is GroovingFeedsSpeedsViewModel)
            {
                var groovingPresenter = _container.Resolve<GroovingFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForGrooving(groovingPresenter.CreateModelAsync(toolAssembly, (GroovingFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is TurningFeedsSpeedsViewModel)
            {
                var turningPresenter = _container.Resolve<TurningFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForTurning(turningPresenter.CreateModelAsync(toolAssembly, (TurningFeedsSpeedsViewModel)viewModel));
            }
            else if (viewModel is RotatingBoringFeedsSpeedsViewModel)
            {
                var rotatingBoringPresenter = _container.Resolve<RotatingBoringFeedsAndSpeedsPresenter>();
                ShowFeedsAndSpeedsForRotatingBoring(rotatingBoringPresenter.CreateModelAsync(toolAssembly, (RotatingBoringFeedsSpeedsViewModel)viewModel));
            }
			else if (viewModel is GenericFeedsSpeedsViewModel)
			{
				var genericPresenter = _container.Resolve<GenericFeedsAndSpeedsPresenter>();
				ShowFeedsAndSpeedsForGeneric(genericPresenter.CreateModelAsync(toolAssembly, (GenericFeedsSpeedsViewModel) viewModel));
			}
        }

        public virtual void ShowFeedsAndSpeeds(IToolAssembly toolAssembly)
        {
            // Builds the container view model from the assembly's feeds and speeds product group,
            // then uses the type dispatch above.
            var containerViewModel = FeedsSpeedsViewModelHelper.CreateFeedsAndSpeedsViewModel(toolAssembly.FeedsAndSpeedsDataModel.ProductGroup, toolAssembly);
            ShowFeedsAndSpeeds(containerViewModel);
        }

        public virtual void ShowForgotPasswordPopup(ResetPasswordViewModel viewModel)
        {
			var mobileViewModel = Container.Resolve<ResetPasswordMobileViewModel>();
			mobileViewModel.Initialize(viewModel);
            
            ShowForgotPasswordPopupScreen(mobileViewModel);
        }

        /// <summary>
        /// Runs the data layer's sign-in on a long-running task. ForceUserToLogIn re-reads IsGuest
        /// once this task finishes.
        /// </summary>
        public virtual Task ShowSignInPopup()
        {
            return TaskHelper.StartNewLongRunning(() =>
            {
                Activity.UserAccountActions.SignIn(true);
                return true;
            }, true, false, false, default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests());
        }

        public void ShowRegisterPopup(CreateAccountViewModel viewModel)
        {
			var mobileViewModel = Container.Resolve<CreateAccountMobileViewModel>();
			mobileViewModel.Initialize(viewModel);

			ShowRegisterPopup(mobileViewModel);
		}

        /// <summary>
        /// Turns DAL loadings on while the password popup is open. Once the data layer view model's
        /// close source completes, with any outcome, it turns them on again on the UI thread and
        /// forces an overlay re-evaluation. An overlay raised while closing is therefore shown as a
        /// loading.
        /// </summary>
        public void ShowChangePasswordPopup(ChangePasswordViewModel viewModel)
        {
	        var mobileViewModel = Container.Resolve<ChangePasswordMobileViewModel>();
	        mobileViewModel.Initialize(viewModel);
	        ShowLoadingsFromDal = true;
	        ShowChangePasswordPopup(mobileViewModel);

			mobileViewModel.DalViewModel.ClosePopupWindowTaskCompletionSource.Task.ContinueWith(x =>
			{
				TaskHelper.BeginInvokeOnUIThread(() =>
				{
					ShowLoadingsFromDal = true;
                    OverlayLoadingChanged(true);
				});
			});
		}

        public virtual void ShowSignInPopup(SignInViewModel viewModel)
        {
	        var mobileViewModel = Container.Resolve<SignInMobileViewModel>();
	        mobileViewModel.Initialize(viewModel);

            ShowSignInPopup(mobileViewModel);
        }

        public void ShowJobEditScreen(JobDetailsViewModel viewModel)
        {
	        var jobDetailsMobileViewModel = Container.Resolve<JobDetailsMobileViewModel>();
	        // Stored as CurrentViewModel before it is initialized and shown.
	        CurrentViewModel = jobDetailsMobileViewModel;
	        jobDetailsMobileViewModel.Initialize(viewModel);
			ShowTabbedScreen(jobDetailsMobileViewModel);
		}

        public virtual Task ShowRegisterPopup()
        {
            // Uses the _activity field, so it relies on the Activity property having been read
            // before.
            _activity.UserAccountActions.CreateNewAccount();
            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// Throws InvalidOperationException for a null assembly or null navigation history;
        /// otherwise it reopens the screen at the history cursor.
        /// </summary>
        public virtual Task ShowScreenFromToolAssemblyCursor(IToolAssembly toolAssembly)
        {
            if (toolAssembly == null)
                throw new InvalidOperationException("ToolAssembly is null");

            if (toolAssembly.CurrentNavigationHistory == null)
                throw new InvalidOperationException("Navigation history is null");

            var cursor = toolAssembly.CurrentNavigationHistory.Cursor;
            return ShowScreenFromHistoryPage(cursor, toolAssembly);
        }

        /// <summary>
        /// The cursor's runtime type picks the screen, with the first match in this order: product
        /// leaf, feature leaf, feature strategy, sequence group, feature sequence, related items,
        /// tree node, replacement item, assembly, quick search. An object implementing several of
        /// these goes to the earliest branch. Several branches start async void or unawaited
        /// methods, so the returned task can complete before the screen appears. A null cursor
        /// matches no branch and fails on GetType.
        /// </summary>
        public async Task ShowScreenFromHistoryPage(IHistoryPage cursor, IToolAssembly toolAssembly)
        {
            var treeNode = cursor as TreeItemsNodeSourceInfo;
            var treeLeaf = cursor as TreeItemsLeafSourceInfo;
            var releatedItem = cursor as ItemsSourceInfo;
            var replacementItem = cursor as IReplacementItemSourceInfo;
            var featureLeafNode = cursor as IFeatureItemsLeafSourceInfo;
            var featureStrategy = cursor as IMachiningFeatureStrategy;
            var sequenceGroup = cursor as IMachiningSequenceGroup;
            var featurePage = cursor as IMachiningFeatureSequence;
            var search = cursor as IQuickSearchSourceInfo;
            var assembly = cursor as IToolAssembly;
            if (treeLeaf != null)
            {
                ShowProductView(treeLeaf);
            }
            else if (featureLeafNode != null)
            {
                ShowFeaturePage(featureLeafNode);
            }
            else if (featureStrategy != null)
            {
                ShowFeatureSequenceGroups(featureStrategy);
            }
            else if (sequenceGroup != null)
            {
                ShowFeatureSequenceList(sequenceGroup);
            }
            else if (featurePage != null)
            {
                ShowFeatureSequencePage(featurePage);
            }
            else if (releatedItem != null)
            {
                ShowRelatedTree(toolAssembly, releatedItem);
            }
            else if (treeNode != null)
            {
                await ShowTree(treeNode);
            }
            else if (replacementItem != null)
            {
                ShowReplacementTree(toolAssembly, replacementItem);
            }
            else if (assembly != null)
            {
                await ShowAssemblyView(assembly);
            }
            else if (search != null)
            {
                await ShowQuickSearch();
            }
            else
            {
                throw new ArgumentOutOfRangeException("Unknown cursor type " + cursor.GetType());
            }
        }

		public virtual void ShowEditProjectionLengthPopup(EditProjectionLengthMobileViewModel editToolItemPropertyViewModel)
		{
			// The base version only clears the popup service's view model; subclasses override it
			// to show the projection length popup.
			WindowPopupService.ViewModel = null;
		}

		/// <summary>
		/// async void: the related tree is built after the switch check by
		/// ConstructModelAndShowTreeForRelatedScreen.
		/// </summary>
		public async void ShowRelatedTree(IToolAssembly toolAssembly, ItemsSourceInfo itemsSourceInfo)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new RelatedTreeScreenArguments(itemsSourceInfo, toolAssembly)))
			{
				return;
			}
			ConstructModelAndShowTreeForRelatedScreen(toolAssembly, itemsSourceInfo);
		}

		public async Task ShowReplacementTree(IToolAssembly toolAssembly, IReplacementItemSourceInfo replacementItem)
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new ReplacementTreeViewScreenArguments(toolAssembly, replacementItem)))
			{
				return;
			}
			var presenter = _container.Resolve<ReplacementTreeViewPresenter>();
			// The cast uses as, so an IReplacementItemSourceInfo that is not a
			// ReplacementItemSourceInfo reaches the presenter as null.
			var calculatedModel = presenter.CreateModelAsync(toolAssembly, replacementItem as ReplacementItemSourceInfo);

			TaskHelper.BeginInvokeOnUIThread(() => ShowTreeScreen(ConvertTreeViewModelToUi(calculatedModel.LoadingMessage, calculatedModel.CalculatedModel, calculatedModel)));
		}

		public void ShowRankingPropertiesScreen(ActivityViewModel dalViewModel)
		{
			// Accepts only ranking properties and adapter advisor view models; any other type
			// throws NotImplementedException.
			if (!(dalViewModel is RankingPropertiesViewModel) && !(dalViewModel is AdapterAdvisorViewModel))
			{
				throw new NotImplementedException();
			}

			var viewModel = Container.Resolve<RankingPropertiesMobileViewModel>();
			viewModel.Initialize(dalViewModel);
			ShowRankingPropertiesScreen(viewModel);
		}

        public void ShowToolItemsByRankScreen(ToolItemsByRankViewModel dalViewModel)
        {
            var viewModel = Container.Resolve<ToolItemsByRankMobileViewModel>();
            viewModel.Initialize(dalViewModel);
            ShowToolItemsByRankScreen(viewModel);
        }

        public void ShowAdapterAdvisorResults(AdapterAdvisorResultsViewModel dalViewModel)
        {
            var viewModel = Container.Resolve<AdapterAdvisorResultsMobileViewModel>();
            viewModel.Initialize(dalViewModel);
            ShowAdapterAdvisorResults(viewModel);
        }

        #endregion
		public virtual Task ShowDisclaimer(DisclaimerViewModel viewModel)
		{
			// The returned task is the data layer view model's own close source, not one created
			// here.
			var iviewModel = new UserAgreementViewModel(this, viewModel);
			ShowDisclaimer(iviewModel);
			return viewModel.ClosePopupWindowTaskCompletionSource.Task;
		}

		/// <summary>
		/// Marks the startup failure and shows an error notification, using UnknownError when the
		/// message is null. Its Retry reconnects and reruns ContinueInitialization on a worker
		/// thread under a loading. That task's result is always true, whatever
		/// ContinueInitialization returns.
		/// </summary>
		public virtual void ShowStartupException(NotificationViewModel notificationViewModel)
		{
			_startupExceptionShown = true;
			var viewModel = new NotificationMessageViewModel(notificationViewModel.Message ?? ClientLocalizableResources.Resource.UnknownError, MessageBoxImage.Warning, NotificationMessageViewModel.SupportTypeToShow.None);
			viewModel.Image = (ImageSource)MiviNor.Client.ImageResources.StaticImageResource.Error;

			NotificationScreenViewModel model = new NotificationScreenViewModel(viewModel, null)
			{
				TryAgainCaption = "Retry",
				TryAgain = () =>
				{
					_initializationTask = Task<bool>.Factory.StartNew(() =>
					{
						ServiceWrapper.Reconnect();
						ContinueInitialization();
						return true;
					});

					StartLoading(_initializationTask);
				}
			};
			ShowNotificationScreen(model);
		}

		/// <summary>
		/// A null model means no inventory is configured; the user gets a message box instead of
		/// the popup.
		/// </summary>
		private void ShowAvailabilityPopup(AvailabilityFrameViewModel viewModel)
		{
			var model = _container.Resolve<AvailabilityPresenter>().CreateModel(viewModel);
			if (model == null)
			{
				Container.Resolve<IMessageBox>().ShowMessageBox(ClientLocalizableResources.Resource.AvailabilityHeader, ClientLocalizableResources.Resource.NoInventoryConfigured);
				return;
			}
			ShowAvailabilityPopup(model);
		}

		public virtual void ShowAvailabilityPopup(ShowGlobalAvailabilityViewModel parameters)
		{
			var presenter = _container.Resolve<AvailabilityPresenter>().CreateModel(parameters);
		}

		/// <summary>
		/// After the switch check, it prepares a fresh temporary assembly with reset navigation and
		/// moves to a brand with Tool Advisor access if needed. It then clears the job's current
		/// feature and the advisor's navigation history, and starts the Tool Advisor search on the
		/// current assembly.
		/// </summary>
		public  virtual async Task ShowToolAdvisorRoot()
		{
			if (!await _screenSwitchManager.AboutToShowNewScreen(new UserPreferencesScreenArguments()))
			{
				return;
			}
			_createTempToolAssemblyTask.CheckAndCreateTempJobAndToolAssemblyIfNeeded(User);
			var assembly = _createTempToolAssemblyTask.CreateTempToolAssembly(User);
			_createTempToolAssemblyTask.ResetNavigation(User);
			CheckForToolAdvisorBrand();

			assembly.Info.JobOwner.CurrentFeature = null;
			PresentationController.__searchController._toolAdvisorSearchController?._machiningFeatureNodeListViewModel?.ClearLastNavigationHistory();

			PresentationController.__searchController._currentSearchType = SearchController.SearchType.ToolAdvisor;
			User.CurrentJob.CurrentToolAssembly.StartToolAdvisorSearch();
		}

		/// <summary>
		/// Acts only when a brand is selected and that brand lacks Tool Advisor access. It switches
		/// to the first brand with access through the CurrentBranding setter. If no brand has
		/// access, the selection is left unchanged.
		/// </summary>
		void CheckForToolAdvisorBrand()
		{
            if (MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance.SelectedBrand != null && !MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance.SelectedBrand.CanAccessToolAdvisor)
			{
				if (!MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance.Brands.Any(p => p.CanAccessToolAdvisor)) return;
                
				var availableBrand = DalBranding.Brands.First(x => x.CanAccessToolAdvisor);
				CurrentBranding = GetBrandingForBrand(availableBrand.Brand);
			}
		}


		/// <summary>
		/// Each push records its own time. A model that finishes after a later push has happened is
		/// dropped. For example, if screen A is pushed at t1 and screen B at t2, A's model
		/// completing later sees t1 &lt; t2 and is ignored. Two pushes within the same clock tick
		/// get equal times, so neither is dropped.
		/// </summary>
		private void NewScreenPushedHandler(NewScreenPushedEvent obj)
		{
			_screenPushedTime = DateTime.Now;
			var currentScreenPushedTime = DateTime.Now;

			TaskHelper.ContinueWithSynchronously(obj.Content, x =>
			{
					if (currentScreenPushedTime < _screenPushedTime)
					{
						return;
					}

					var result = x.Result;

					// Popup carts and product detail views do not replace CurrentViewModel,
					// because they sit on top of the current screen.
					if (result is ShoppingCartPresenter.Model && ((ShoppingCartPresenter.Model)result).IsPopup)
					{
						return;
					}

					if (result is ProductViewModel && (result as ProductViewModel).IsDetailsView)
						return;

					CurrentViewModel = x.Result;

					// The completion event is published only for models that ran to completion.
					if (x.Status == TaskStatus.RanToCompletion)
						EventAggregator.Hub.Publish(new NewScreenModelCalculationCompleteEvent(this, x.Result));
			});
		}

		/// <summary>
		/// Pairs a tool assembly with one of its items; exposed through EditedItemInAssemblyModel.
		/// </summary>
		public class EditItemInAssemblyModel
		{
			public IToolAssembly ToolAssembly { get; set; }

			public IToolItem ToolItem { get; set; }
		}
	}
}
