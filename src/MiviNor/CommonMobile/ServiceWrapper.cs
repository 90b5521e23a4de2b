/*
 * Builds and wires the mobile client's service layer in three stages that must run in order. The
 * constructor registers configuration, the application context and controller mappings in the IoC
 * container. InitializeServices then creates the search, presentation and user account controllers
 * and runs the UI callback. Reconnect signs in and caches the resulting clients and settings. The
 * service getters read that cache, so they throw until Reconnect has returned a non-null result,
 * and Session needs InitializeServices first. Session-end notifications from the user account
 * controller are passed on as this class's own event.
 */
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Mobile.CommonPCL;
using MiviNor.Mobile.CommonPCL.Interfaces;
using APIProvider = MiviNor.API.Provider;
using TinyMessenger;
using TinyIoC;
using System;
using System.ComponentModel.Composition.Hosting;
using Microsoft.Win32;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Services.Remote;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Data;
using ServiceInterfaces = MiviNor.Client.ServicesInterface;
using MiviNor.Common.DrateDex;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using Interface = MiviNor.Interface;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Constants;
using System.Net;

namespace MiviNor.CommonMobile
{
	public class ServiceWrapper
	{
		#region Statics

		public static bool InTests = false;

		/// <summary>
		/// Returns a fresh configuration aimed at the test cloud, with a two-second gap between
		/// server request retries; each call yields a new object, unlike DefaultConfiguration.
		/// </summary>
		public static Client.Infrastructure.Data.ApplicationConfiguration CreateNewConfiguration()
		{
			return new Client.Infrastructure.Data.ApplicationConfiguration(null)
			{
				ConnectToServerType = ServerType.TestCloud,
				DefaultSecondsBetweenServerRequestRetries = 2,
			};
		}

		/// <summary>
		/// One instance shared by every ServiceWrapper built without a configuration, so changes
		/// made to it through one wrapper are seen by the others.
		/// </summary>
		public static ApplicationConfiguration DefaultConfiguration = CreateNewConfiguration();

		#endregion Statics

		#region Fields

		private readonly TinyIoC.IIocContainer _container;
		private readonly ApplicationConfiguration _appConfiguration;
		/// <summary>
		/// Stays null until Reconnect succeeds; it is then replaced with a Lazy around an already
		/// built result, so Value hands back that result without further work.
		/// </summary>
		private Lazy<InitializedServices> _initializedServices;
		private CompositionContainer _compositionContainer;
		private PresentationControllerMobile _presentationController;
		private UserAccountControllerMobile _userAccountController;
		private Interface.IApplicationObjectsProvider _appObjectsProvider;
		/// <summary>
		/// Static, so the controller setup in InitializeServices is serialized across all
		/// ServiceWrapper instances, not just within one.
		/// </summary>
		private static object _loadBrandPluginsLock = new object();

		#endregion Fields

		#region Properties

		public static string MiviNorServiceUrl { get; private set; }

		#endregion Properties

		#region ctor

		public ServiceWrapper(TinyIoC.IIocContainer container, ApplicationConfiguration appConfiguration = null)
		{
			_container = container;
			// A null argument falls back to the shared default; the resolved value is both stored
			// and used at once to set up the infrastructure.
			appConfiguration = appConfiguration ?? DefaultConfiguration;
			_appConfiguration = appConfiguration;
			SetupDesktopInfrastructure(appConfiguration);
		}

		#endregion ctor

		#region Getters

		#region Services

		public IToolSelectionClient ToolSelectionClient => _initializedServices.Value.ToolSelectionClient;
		public IMiviNorClient MiviNorClient => _initializedServices.Value.MiviNorClient;

		#endregion Services

		public QueryContext QueryContext => _initializedServices.Value.QueryContext;

		public ServiceInterfaces.Settings.IApplicationSettings ApplicationSettings => _initializedServices.Value.ApplicationSettings;

		/// <summary>
		/// Reads through the presentation controller, which exists only after InitializeServices
		/// has run.
		/// </summary>
		public Interface.ISession Session => _presentationController.Session;

		public event EventHandler SessionEndedOrExpired;

		/// <summary>
		/// Bridges the user account controller's parameterless Action event to this EventHandler
		/// event, with this wrapper as sender and empty event args; nothing happens when no handler
		/// is attached.
		/// </summary>
		protected void OnSessionEndedOrExpired()
		{
			if (SessionEndedOrExpired != null)
			{
				SessionEndedOrExpired(this, new EventArgs());
			}
		}

		#endregion Getters

		#region Properites

		public Client.Infrastructure.Activities.Activity Activity { get; private set; }
		public string ServiceUrl { get; private set; }
		public IApplicationContext ApplicationContext { get; private set; }

		#endregion Properites

		#region Methods

		private void SetupNetworkConnection()
		{
			MiviNorWebRequest.ProxyAddress = UserSettingsConfiguration.Instance.ProxyAddress;
			MiviNorWebRequest.NetworkCredential = new NetworkCredential(
				UserSettingsConfiguration.Instance.ProxyUserName.GetLogin(),
				UserSettingsConfiguration.Instance.ProxyPassword,
				UserSettingsConfiguration.Instance.ProxyUserName.GetDomain());
			// The credentials go to the device's proxy; the HTTP layer builds its clients anew when they change.
			if (WebRequest.DefaultWebProxy != null)
				WebRequest.DefaultWebProxy.Credentials = MiviNorWebRequest.ShouldApplyProxyCredentials() ? MiviNorWebRequest.NetworkCredential : null;
			// The delegate reads the static values each time it is invoked, so it reflects later
			// changes to the proxy address or credentials; a missing credential contributes empty
			// user name and password parts.
			HttpClientWebHandler.GetProxySettings = () => MiviNorWebRequest.ProxyAddress + " " + MiviNorWebRequest.NetworkCredential?.UserName + " " + MiviNorWebRequest.NetworkCredential?.Password;
		}

		public void InitializeServices(Action uiFunctionsCallback)
		{
			try
			{
				SetupNetworkConnection();
				APIProvider.InventoryDataProvider.IsMatrixInventorySystemEnabled = false;
				_compositionContainer = new CompositionContainer(_container);
				var searchController = new SearchControllerMobile(ApplicationContext, _compositionContainer, _container);

				// The same search controller instance goes into the container and the context; the
				// tool advisor registration is a factory, so each resolve reads the controller's
				// field at that moment.
				_container.Register<SearchController>(searchController);
				_container.Register<ToolAdvisorSearchController>(c => searchController._toolAdvisorSearchController);
				ApplicationContext.Set<SearchController>(searchController);

				// These resolve against the registrations made in SetupDesktopInfrastructure.
				ApplicationContext.Set<TaskMenuBarController>(_container.Resolve<TaskMenuBarControllerMobile>());
				ApplicationContext.Set<UserController>(_container.Resolve<UserControllerMobile>());
				ApplicationContext.Set<OrderController>(_container.Resolve<OrderControllerMobile>());
				var workflowAggregator = _container.Resolve<IWorkflowAggregator>();

				// One workflow aggregator instance fills all four context roles.
				ApplicationContext.Set<IDalRequiredWorkflowAggregator>(workflowAggregator);
				ApplicationContext.Set<IWorkflowAggregator>(workflowAggregator);
				ApplicationContext.Set<IEmailSender>(workflowAggregator);
				ApplicationContext.Set<IUrlOpener>(workflowAggregator);
				SaveFileDialog.Context = ApplicationContext;

				lock (_loadBrandPluginsLock)
				{
					// Settings are built from the branding singleton before the presentation
					// controller is created, so they are already in place when it is constructed.
					var appConfiguration = ApplicationContext.GetApplicationConfiguration();
					appConfiguration.CurrentSettings = new ApplicationSettings(MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance, appConfiguration);

					_presentationController = new PresentationControllerMobile(ApplicationContext, _compositionContainer, _compositionContainer.GetExportedValue<MainWindowViewModel>(), _container.Resolve<ITinyMessengerHub>());
					ApplicationContext.Set(_presentationController);
					ApplicationContext.Set<PresentationController>(_presentationController);
					_container.Register<PresentationController>(_presentationController);

					_userAccountController = new UserAccountControllerMobile(_compositionContainer, ApplicationContext, _container);
					_userAccountController._dispatcherContext = ApplicationContext.Get<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>();
					_container.Register<MiviNor.Client.Infrastructure.Controllers.UserAccountController>(_userAccountController);

					// Runs only after the controller is registered and has its dispatcher context;
					// the activity header view model is registered afterwards, taken from the
					// presentation controller.
					_userAccountController.InitializeAndShowPresentationController(reinit: false);

					_container.Register<ActivityHeaderViewModel>(_presentationController.__activityHeaderViewModel);

					_userAccountController.SessionEndedOrExpired += OnSessionEndedOrExpired;
				}


				// The callback runs only after every registration above has succeeded; setup
				// failures are logged and rethrown to the caller.
				TaskHelper.InvokeOnUIThread(() =>
				{
					uiFunctionsCallback();
				});
			}
			catch (Exception ex)
			{
				Logger.Log.Error("Error in InitializeServices {0}", ex);
				throw;
			}
		}

		public InitializedServices Reconnect()
		{
			// Reloads private label settings and brands, then waits for the disclaimer before
			// signing in; each step blocks the calling thread until it completes.
			_userAccountController.GetClientAppPrivateLabelSettings();
			_userAccountController.InitializeBrandPluginAndSetSelectedBrand();
			// As SetupAppCaplBrandSettings orders it: the pending licence agreements come after the brands.
			_container.Resolve<IWorkflowAggregator>().ShowDisclaimer(fromSplashScreen: true).Wait();
			// Reset before connecting; LoginSucceededTask is then read only after
			// ConnectAndSignInAsync reports a connection.
			_presentationController.ResetLoginSucceededTask();
			bool connected = _userAccountController.ConnectAndSignInAsync().Result;
			// Either failure returns null and leaves the cached services untouched, so the getters
			// keep the previous result, or keep throwing if there is none.
			if (!connected)
				return null;
			var loginSucceeded = _presentationController.LoginSucceededTask.Result;
			if (!loginSucceeded)
				return null;

			var service = _appObjectsProvider.Get<IToolSelectionClient>();
			// Requires the provider to hand out the concrete ToolSelectionClient; the URL is
			// stored both on this instance and in the static copy.
			ServiceUrl = ((ToolSelectionClient)service).Session.CloudClient.ActiveUriBaseName.ToString();
			MiviNorServiceUrl = ServiceUrl;
			var configuration = MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<ApplicationConfiguration>();
			// Assigning Session in this initializer also publishes it to the global objects
			// provider through its setter.
			var result = new InitializedServices()
			{
				QueryContext = configuration.CurrentSettings.CurrentQueryContext,
				ApplicationSettings = configuration.CurrentSettings,
				ToolSelectionClient = service,
				MiviNorClient = service.MiviNorClient,
				Session = ApplicationContext.GetSession(),
			};
			_initializedServices = new Lazy<InitializedServices>(() => result);
			return result;
		}

		/// <summary>
		/// Snapshot of what a successful Reconnect produced; only the Session setter has a side
		/// effect.
		/// </summary>
		public class InitializedServices
		{
			public QueryContext QueryContext { get; set; }
			public IToolSelectionClient ToolSelectionClient { get; set; }
			public IMiviNorClient MiviNorClient { get; set; }
			private Interface.ISession _session;

			public Interface.ISession Session
			{
				get { return _session; }
				set
				{
					MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Set<Interface.ISession>(value);
					_session = value;
				}
			}

			public ServiceInterfaces.Settings.IApplicationSettings ApplicationSettings { get; set; }
		}

		/// <summary>
		/// Runs from the constructor, so everything here is registered before InitializeServices
		/// resolves it. The test-mode flags are static and apply process-wide. The context wraps
		/// the global objects provider, whose Activity is registered under IActivity through a
		/// factory that resolves Activity, so both return the same object.
		/// </summary>
		private void SetupDesktopInfrastructure(ApplicationConfiguration appSettings)
		{
			ECommerceServiceClient.IsECommerceTestMode = appSettings.IsEcommerceTestMode;
			ECommerceServiceClient.IsCustomToolECommerceTestMode = appSettings.IsCustomToolECommerceTestMode;
			CustomSolutionServiceClient.IsCustomToolECommerceTestMode = appSettings.IsCustomToolECommerceTestMode;
			_appObjectsProvider = MiviNor.Common.Core.ApplicationObjectsProvider.Instance;
			ApplicationContext = new ApplicationContext(_appObjectsProvider);
			ApplicationContext.Set(appSettings);
			Activity = _appObjectsProvider.Get<Client.Infrastructure.Activities.Activity>();
			ApplicationContext.Set<IActivity>(Activity);
			ApplicationContext.Set<IApplicationContext>(ApplicationContext);
			ApplicationContext.Set<Interface.IApplicationConfiguration>(appSettings);
			_container.Register(appSettings);
			_container.Register<IApplicationContext>(ApplicationContext);
			_container.Register<Interface.IContext>(ApplicationContext);
			_container.Register<IApplicationContext>(ApplicationContext);
			_container.Register<Activity>(Activity);
			_container.Register<IActivity>(c => c.Resolve<Activity>());
			_container.Register<TaskMenuBarController, TaskMenuBarControllerMobile>();
			_container.RegisterAsSingleton<UserControllerMobile>();
			_container.Register<UserController, UserControllerMobile>();
			_container.RegisterAsSingleton<OrderControllerMobile>();
			_container.Register<OrderController, OrderControllerMobile>();
		}

		#endregion Methods
	}
}
