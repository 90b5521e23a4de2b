using System;
using IncompatibleRemoteServiceException = MiviNor.Common.Core.Exceptions.IncompatibleRemoteServiceException;
using MiviNorECommerceException = MiviNor.Common.Core.Exceptions.MiviNorECommerceException;
using ClientWebServiceExceptionParser = MiviNor.Common.Exceptions.ClientWebServiceExceptionParser;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.View_Models.Subscription;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Types;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Exceptions;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Client.Services.Proxy;
using MiviNor.Interface.Analytics;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.Provider;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.User;
using MiviNor.API;
using System.Waf.Applications;
using TinyIoC;
using System.Linq.Expressions;
using ICredentials = MiviNor.Interface.ICredentials;

namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Exported for composition. Setup assigns this instance to the activity's UserAccountActions,
    /// and the class itself calls back through that property (for example when SignIn or
    /// ChangePassword are reached from background tasks).
    /// </summary>
    [Export]
    public class UserAccountController : IUserAccountActions
    {
        /// <summary>
        /// IoC container that InitializeBrandPluginAndSetSelectedBrand passes to the plugin manager
        /// and then registers the loaded manager into. It is only read in this class, so it has to
        /// be set before that method runs.
        /// </summary>
        protected TinyIoC.IIocContainer _iocContainer;
        
        /// <summary>
        /// Static, so it serialises plugin loading across every instance of the controller, not
        /// just within one.
        /// </summary>
        private static object _loadBrandPluginsLock = new object();
        /// <summary>
        /// When true, SignIn builds and wires the sign-in view model but returns before showing its
        /// window.
        /// </summary>
        public bool IsWebToolSelector { get; set; }
        /// <summary>
        /// Multicast delegate that SignIn, CreateNewAccount, ResetPassword, ChangePassword and
        /// AskUserToValidateAccount each add their view model's error handler to with +=.
        /// HandleAuthenticationError calls every attached handler, or falls back to reopening
        /// sign-in when it is null. Handlers are only removed all at once, by the null assignments
        /// in SessionHandlerUserAuthenticateEvent.
        /// </summary>
        public Action<string> AuthenticationErrorHandler;

        /// <summary>
        /// Holds the most recent task started by ConnectAndSignInAsync. Its result is true only
        /// when Connect managed to create a session handler.
        /// </summary>
        public Task<bool> ConnectAndSignInTask { get; set; }
        /// <summary>
        /// Public entry point to the private CreateBrands, for callers outside this class.
        /// </summary>
        public static void CreateBrands2(IApplicationConfiguration configuration, IBrandPluginManager catalogActions, Brand selectedBrand)
        {
            CreateBrands(configuration, catalogActions, selectedBrand);
        }
        /// <summary>
        /// Server client built once in the constructor. It is used for calls that need no session
        /// (password reset, private label settings, brand settings, profile options), for the file
        /// service that fetches brand logos, and as the base for a fresh VersionHandler when the
        /// session handler has none.
        /// </summary>
        protected readonly MiviNorClient _miviNorClient;
        /// <summary>
        /// Last account dialog view model. It is shared between plain registration
        /// (CreateNewAccount) and consent validation (AskUserToValidateAccount), and its
        /// UserProfileOptions are handed to the next one built.
        /// </summary>
        private CreateAccountViewModel _createAccountViewModel;
        private PresentationController _presentationController;
        private MessageController _messageController;
        private readonly CompositionContainer _compositionContainer;
        /// <summary>
        /// Assigned as ClosedCommand on every sign-in view model SignIn creates. It runs
        /// CancelSignIn when the window closes.
        /// </summary>
        private ICommand _cancelingSignInCommand;
        /// <summary>
        /// Set by SetupDispatcherContext. Every dialog method marshals onto the UI thread through
        /// it, so those methods need it set first.
        /// </summary>
        public IDispatcherContext _dispatcherContext;
        /// <summary>
        /// Rebuilt by CreateSessionHandler on each Connect. StartSession, the subscription and
        /// password methods and DownloadLatestSoftware all go through whichever instance is
        /// current.
        /// </summary>
        public ISessionHandler _sessionHandler;
        private IActivity _activity;
        private SignInViewModel _signInViewModel;
        private ResetPasswordViewModel _resetPasswordViewModel;
        private ChangePasswordViewModel _changePasswordViewModel;
        private IApplicationServices _applicationServices;
        protected readonly IApplicationContext _context;

        /// <summary>
        /// Stores brands and its supported manufacturers and its details for end user.
        /// </summary>
        private CatalogSearchListPageViewModel _catalogSearchListPageViewModel;

        /// <summary>
        /// Makes the session-expired notice show at most once per connect cycle.
        /// OnSessionEndedOrExpired sets it, and every run of ConnectAndSignInAsync clears it again
        /// when it finishes.
        /// </summary>
        private bool _sessionEndedOrExpiredHandled;

        /// <summary>
        /// 604800 seconds is 7 × 24 × 3600, i.e. seven days. It is a public const and is also
        /// readable through the property below.
        /// </summary>
        public const uint _expiryTimeInSeconds = 604800;
        public uint ExpiryTimeInSeconds
        { get { return _expiryTimeInSeconds; } }

        private IBrandPluginManager _brandPluginManager;
        /// <summary>
        /// Write-only. InitializeBrandPluginAndSetSelectedBrand assigns it; the brand adjustment,
        /// impersonation, session handler creation and plugin settings code read the backing field.
        /// </summary>
        public IBrandPluginManager PluginManager
        {
            set { _brandPluginManager = value; }
        }

        /// <summary>
        /// Set once by OnMainViewClosing. After that, OnSessionEndedOrExpired ignores session-end
        /// callbacks.
        /// </summary>
        private bool _isShuttingDown;

        /// <summary>
        /// Brand name passed at start-up. AdjustClientBrandsToBeSupported parses it
        /// case-insensitively as a Brand, but only when the user's saved default brand is not among
        /// the brands the server allows.
        /// </summary>
        private readonly string _commandLineDefaultBrandString;

        /// <summary>
        /// This is the new session created if the user needs to accept terms upon login.  
        /// </summary>
        private ISession _newSessionOnTermsConsent;

        /// <summary>
        /// The order matters: the context is stored first because Setup and the event subscription
        /// depend on it, and the settings object is rebuilt before the server client so the client
        /// is created with the current branding.
        /// </summary>
        public UserAccountController(CompositionContainer compositionContainer, IApplicationContext context,
                                     string commandLineDefaultBrandString)
        {
            _compositionContainer = compositionContainer;
            _context = context;
            _commandLineDefaultBrandString = commandLineDefaultBrandString;

            var appConfig = _context.GetApplicationConfiguration();

            // The settings wrap the ClientBranding singleton together with this configuration.
            // CreateSessionHandler later replaces them again with a fresh instance.
            appConfig.CurrentSettings = new ApplicationSettings(ClientBranding.Instance, appConfig);

            // The cap of 32767 keeps in effect every base URI the sequence yields, while 1 keeps
            // only the first. For example, with three configured bases and alternates allowed, all
            // three go to the client; with alternates off, only the first does.
            var uridBaseNames = UriBaseNames.ServerConnectionUris(appConfig.ConnectToServerType,
                                                                  appConfig.OverrideServerSslFlagOpt,
                                                                  appConfig.OverrideServerUriBases)
                                            .Take(appConfig.AllowAlternateServerConnections ? 32767 : 1).ToList();

            _miviNorClient = new MiviNorClient(appConfig.CurrentSettings, uridBaseNames,
                                                            appConfig.DefaultServerRequestRetryCount,
                                                            appConfig.DefaultSecondsBetweenServerRequestRetries);
            // Subscribe to event to handle private label app changes
            appConfig.ClientPrivateLabelAppChangedEvent += ApplicationConfigurationClientPrivateLabelAppChangedEvent;

            // Setup runs last because it reads _context and _compositionContainer, which are both
            // assigned above.
            Setup();
        }

        /// <summary>
        /// Public, and runs once from the constructor. Calling it again builds a new
        /// MessageController, TaskManagerController and cancel command and re-registers them on the
        /// activity.
        /// </summary>
        public void Setup()
        {
            // Register the CompositionContainer to the context
            _context.Set(_compositionContainer);

            // Then get services from the CompositionContainer and register them to the context
            _context.Set(_compositionContainer.GetExportedValue<IWindowPopupService>());
            // The container is stored in the context first, then the popup and activity services
            // it exports, so later context lookups for these interfaces find them.
            _context.Set(_compositionContainer.GetExportedValue<IActivityService>());

            _messageController = new MessageController(_context, _compositionContainer);
            // The presentation controller is looked up, not created. ShowAuthenticatingWait and
            // HideAuthenticatingWait check it for null, but most other uses here do not.
            _presentationController = _context.Get<PresentationController>();

            // The controller activity is the hub other parts of this class use to reach account,
            // task manager, message, application and welcome actions, so all three action slots
            // are filled before any sign-in path can run.
            _activity = _context.GetControllerActivity();
            _activity.UserAccountActions = this;
            _activity.TaskManagerActions = new TaskManagerController(_context);
            _activity.MessageActions = _messageController;
            // The command can always execute. Whether closing the window ends the process is
            // decided inside CancelSignIn.
            _cancelingSignInCommand = new DelegateCommand(() => this.CancelSignIn(), () => true);
        }
        
        /// <summary>
        /// Static, so it can run before a controller exists. If no plugin at all loads, it throws
        /// ClientException. The list of inactive brands is read from the configuration held by the
        /// global ApplicationObjectsProvider, not from the configuration argument, which is only
        /// used for trimming at the end.
        /// </summary>
        public static IBrandPluginManager LoadBrandPlugins(IApplicationConfiguration configuration, string brandPluginFolder,
                                                           string commandLineDefaultBrandString, TinyIoC.IIocContainer container)
        {
            IBrandPluginManager brandPluginManager = new MiviNor.Client.Services.Branding.BrandPluginManager(container);

            if (! brandPluginManager.LoadBrandPlugins(brandPluginFolder))
            {
                throw new ClientException("Unable to load any plugins", null);
            }

            IList<Brand> inactiveBrands = new List<Brand>();
            // A null setting leaves inactiveBrands empty, because both the split and the ForEach
            // use null-conditional calls.
            var inactiveBrandsCsv = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.InActiveBrands);

            var inactiveBrandsStrings = inactiveBrandsCsv?.SplitCsv(false, true);
            inactiveBrandsStrings?.ForEach( strBrand =>
                                {
                                    // Entries that do not parse as a Brand (case-insensitive) are
                                    // dropped without error. For example, a list with one valid
                                    // brand name and one misspelt one yields a single inactive
                                    // brand.
                                    if (Enum.TryParse(strBrand, true, out Brand inactiveBrand ))
                                    {
                                        inactiveBrands.Add(inactiveBrand);
                                    }
                                });

            // The plugins learn which brands are switched off for this private label before the
            // configuration is trimmed to what stayed loaded.
            brandPluginManager.UpdatePluginBrandsWithPrivateLabelSettings(inactiveBrands);

            // Trim the Brand List to Exclude List
            configuration.RemoveUnloadedBrands(brandPluginManager.LoadedBrands);
            // The configuration now lists only brands whose plugin is loaded, and the returned
            // manager is what callers register as catalog actions.
            return brandPluginManager;
        }

        /// <summary>
        /// AdjustClientBrandsToBeSupported starts this on a background task. Parallel.ForEach
        /// blocks until every logo fetch has finished, so RefreshBrandLogos only runs once all
        /// images are in the cache.
        /// </summary>
        public virtual void DownloadBrandsLogos()
        {

            // Image cache taken from the context; each logo fetch below goes through it together
            // with the base client's file service.
            var imageCacheService = _context.Get<IImageCacheService>();

            // Brands and logo image names
            var logoNames = new List<string>();
            // Brands with an empty logo name are skipped. The coming-soon entries below are added
            // as logo names directly, without that check.
            logoNames.AddRange(ClientBranding.Instance.Brands.Where(brand => ! brand.BrandLogoImageName.IsNullOrEmpty())
                            .Select(brand => brand.BrandLogoImageName));

            logoNames.AddRange(ClientBranding.Instance.ComingSoonBrands);
            Parallel.ForEach(logoNames, name =>
                    ImageHelper.GetBrandLogoByImageName(name, imageCacheService, _miviNorClient.FileServiceClient));

            RefreshBrandLogos();
        }
        
        private static void CreateBrands(IApplicationConfiguration configuration, IBrandPluginManager catalogActions, Brand selectedBrand)
        {
            // A null configuration or an empty brand list returns without touching ClientBranding,
            // so any earlier branding stays in effect.
            if (configuration == null || configuration.BrandList.Count < 1)
                return;

            // Initialize rebuilds the branding singleton from the configuration's brand list.
            ClientBranding.Instance.Initialize(configuration.BrandList, catalogActions);

            // Brand.None means keep whatever default Initialize chose. Another brand switches the
            // default only when it differs from the current selection; the lookup passes null to
            // SetDefaultBrand if that brand is not in the list.
            if (selectedBrand != Brand.None)
            {
                // Check if brands are initialized, and if the request is to change the default brand, Call Switch brand.
                if (ClientBranding.Instance.Brands != null && ClientBranding.Instance.SelectedBrand.Brand != selectedBrand)
                {
                    ClientBranding.Instance.SetDefaultBrand(ClientBranding.Instance.Brands.FirstOrDefault(p => p.Brand == selectedBrand));
                }
            }
        }


        /// <summary>
        /// Runs through the sign-in window's ClosedCommand. Only a manual close ends the analytics
        /// session and terminates the process with exit code 0; closes done by code (Close calls
        /// elsewhere in this class) do nothing here.
        /// </summary>
        void CancelSignIn()
        {
            if (_signInViewModel != null && _signInViewModel.IsDialogClosedManually)
            {
                AppAnalyticsSession.Instance.AnalyticsManager.ForceEndSession(AnalyticsActivityName.ApplicationExitWarningMcClosed, null);
                System.Environment.Exit(0);
            }
        }
        
        /// <summary>
        /// Marker file in the client cache folder. CreateLoginPromptCacheFile writes it, and
        /// DeleteCacheFile removes it after a sign-in request.
        /// </summary>
        private string GetGuestUserLoginPromptCacheFilePath()
        {
            return Path.Combine(CommonUtil.GetCachePath(), "XguXestUsXerX.pac");
        }

        /// <summary>
        /// Re-initialises only when a session exists and its status is no longer Active. Otherwise
        /// it does nothing. InitializeAsync(true) skips the main-window setup and reconnects.
        /// </summary>
        public void ReInitialize()
        {
            // If there is no session or it is still active, then do not re-Initialize
            if (_context.GetSession() == null || _context.GetSession().Status == SessionStatus.Active) return;
            
            InitializeAsync(true);
        }

        /// <summary>
        /// True only when there is a session, a user, and that user is not a guest.
        /// </summary>
        public bool IsUserLogged()
        {
            if (_context.GetSession() != null && _context.GetUser() != null && !_context.GetUser().IsGuest)
                return true;
            return false;
        }

        /// <summary>
        /// Returns null when the subscription service offers no trial product. Otherwise the
        /// subscription is created through the current session handler, so Connect must have run.
        /// </summary>
        public IClientMcOrganizationProductInfo StartFreeTrial()
        {
            var subscriptionService = _context.Get<ISubscriptionFeatureService>();

            ZalveRoProductDetailInfo trialMcProduct = subscriptionService.GetMcTrialProduct();

            if (trialMcProduct == null)
                return null;

            return _sessionHandler.CreateSubscription(trialMcProduct.ProductPricingId);
        }

        /// <summary>
        /// The dialog runs synchronously inside the dispatcher call, and its result is carried out
        /// through the captured local. A manual close ends the analytics session and exits the
        /// process. Otherwise the result is whatever product info the view model holds, possibly
        /// null.
        /// </summary>
        public IClientMcOrganizationProductInfo RequestSubscription(bool isForRenewal = false)
        {
            IClientMcOrganizationProductInfo clientMcOrganizationProduct = null;
            // Runs the dialog on the UI thread and waits for it, so this method can be called from
            // the background session paths.
            _dispatcherContext.Invoke(() =>
            {
                var popup = _context.Get<IWindowPopupService>();
                var vm = new RequestSubscriptionViewModel(_context, isForRenewal);
                popup.ShowDialog(vm);
                if (vm.IsDialogClosedManually)
                {
                    AppAnalyticsSession.Instance.AnalyticsManager.ForceEndSession(AnalyticsActivityName.ApplicationExitWarningMcClosed, null);
                    System.Environment.Exit(0);
                }
                clientMcOrganizationProduct = vm.ClientMcOrganizationProductInfo;
            });
            return clientMcOrganizationProduct;
        }

        /// <summary>
        /// Runs on each Connect. It rebuilds the URI list the same way the constructor does,
        /// replaces the application settings and registers them in the context, then creates a new
        /// session handler. Its session-end callback is OnSessionEndedOrExpired.
        /// </summary>
        private void CreateSessionHandler()
        {
            // Refresh Session Info
            var appconfig = _context.GetApplicationConfiguration();

            // Same cap as in the constructor: 32767 keeps in effect every base URI, 1 keeps only
            // the first.
            var overridesToConsider = appconfig.AllowAlternateServerConnections ? 32767 : 1;

            var uridBaseNames = UriBaseNames.ServerConnectionUris(appconfig.ConnectToServerType,
                                                                  appconfig.OverrideServerSslFlagOpt,
                                                                  appconfig.OverrideServerUriBases)
                                            .Take(overridesToConsider).ToList();

            appconfig.CurrentSettings = new ApplicationSettings(ClientBranding.Instance, appconfig);

            _context.Set<IApplicationSettings>(appconfig.CurrentSettings);

            // Detaches the old handler's authentication event so a replaced handler can no longer
            // call into this controller. The new handler's event is attached later, in
            // StartSession.
            if (_sessionHandler != null)
                _sessionHandler.UserAuthenticateEvent -= SessionHandlerUserAuthenticateEvent;

            _sessionHandler = SessionHandler.CreateSessionHandler(uridBaseNames, ApplicationObjectsProvider.Instance,
                                                                 OnSessionEndedOrExpired, false,
                                                                 appconfig.DefaultServerRequestRetryCount,
                                                                 appconfig.DefaultSecondsBetweenServerRequestRetries,
                                                                 appconfig.RuleDatabaseSourceOverride,
                                                                 appconfig.CurrentSettings, appconfig.AppIdentity.PrivateLabel,
                                                                 appconfig.AppIdentity.ApplicationType, _brandPluginManager);
            
            // When no handler was produced, the subscription feature is registered as disabled.
            _context.Set<ISubscriptionFeatureService>(new SubscriptionFeatureService(_sessionHandler?.IsSubscriptionFeatureEnabled ?? false));
        }

        /// <summary>
        /// Null credentials open a session for the saved user; otherwise the given credentials are
        /// used. The sequence is: open, check version and status, handle GDPR consent, refresh the
        /// user session, close the sign-in dialog, hide the wait indicator. Every exception is
        /// turned into a message for HandleAuthenticationError.
        /// </summary>
        private void StartSession(ICredentials credentials, bool reSignIn, bool redirectHome)
        {
            try
            {

                // Refresh Session Info
                var sessionManager = new SessionManager(_sessionHandler);

                // Removing before adding leaves exactly one subscription, however many times
                // StartSession runs against the same handler.
                if (_sessionHandler != null)
                {
                    _sessionHandler.UserAuthenticateEvent -= SessionHandlerUserAuthenticateEvent;
                    _sessionHandler.UserAuthenticateEvent += SessionHandlerUserAuthenticateEvent;
                }

                // Open/Create Session
                var session = credentials == null ? sessionManager.OpenSession() : sessionManager.OpenSession(credentials);

                // IsOpenSessionFailed throws for a null session, which the catch below reports.
                // For a version mismatch or an inactive session it has already reported the
                // failure, so only the dialog is closed here.
                if (IsOpenSessionFailed(session))
                {
                    _signInViewModel?.Close();
                    return;
                }

                // The session is kept in _newSessionOnTermsConsent so ValidateUserAccount can
                // verify the user's details against it. If the user does not complete validation,
                // the method returns before RefreshUserSession, and this session is never put into
                // the context.
                if (session.Info.IsGdprConsentRequired)
                {
                    _signInViewModel?.Close();

                    _newSessionOnTermsConsent = session;
                    var result = AskUserToValidateAccount(session.Info.User.Info);
                    if (! result)
                    {
                        return;
                    }
                }

                RefreshUserSession(session, reSignIn, redirectHome);

                _signInViewModel?.Close();

                HideAuthenticatingWait();
            }
            catch (Exception ex)
            {
                var exceptionMessage = ex.Message;
                // AuthenticationException keeps its own messages. Any other SystemException
                // becomes the message for the default UserOperationResult. Anything else shows its
                // raw Message.
                if (ex is AuthenticationException)
                {
                    exceptionMessage = ((AuthenticationException) ex).GetAuthenticationExceptionMessages();
                }
                else if (ex is SystemException)
                {
                    exceptionMessage = new AuthenticationException(default(UserOperationResult).ToString()).GetAuthenticationExceptionMessages();
                }

                HandleAuthenticationError(exceptionMessage);
                _presentationController.LoginSucceeded();
                HideAuthenticatingWait();
            }
        }

        /// <summary>
        /// Builds a CreateAccountViewModel on the UI thread in its non-sign-in mode, prefilled with
        /// the user's info. It passes the previous view model's profile options and
        /// GetUserProfileOptions as the loader. ShowModal blocks until the dialog closes, and the
        /// return value is whether registration succeeded.
        /// </summary>
        private bool AskUserToValidateAccount(IUserInfo userInfo)
        {
            _dispatcherContext.Invoke(() =>
            {
                var view = _context.GetExportedService<ICreateAccountWindowView>();

                _createAccountViewModel = new  CreateAccountViewModel(view, false, _createAccountViewModel?.UserProfileOptions,
                                                                     GetUserProfileOptions, userInfo);
            });

            // Null means the view model could not be built on the UI thread, which counts as not
            // validated.
            if (_createAccountViewModel == null)
                return false;

            AuthenticationErrorHandler += _createAccountViewModel.HandleAuthenticationError;
            // This dialog's submit goes to OnValidateUserAccount, which checks the pending consent
            // session, not to OnRequestCreateNewAccount.
            _createAccountViewModel.RequestCreateNewAccount += OnValidateUserAccount;
            _createAccountViewModel.ShowModal();
            
            return _createAccountViewModel.IsRegistrationSuccessful;
        }

        /// <summary>
        /// Chooses the brand to make default, then narrows plugins and configuration to the brands
        /// the server allows for this session and rebuilds branding. The choice is the user's saved
        /// default if the server allows it, else the command-line brand, else the only server brand
        /// when there is exactly one. For example, server [A] with saved default B and no command
        /// line gives A; server [A, B] with saved default C and no command line leaves the
        /// selection as CreateBrands finds it.
        /// </summary>
        private void AdjustClientBrandsToBeSupported(List<Brand> infoSessionBrands)
        {
            // If the server sent no brands, branding stays as it is.
            if (!infoSessionBrands.AnyOpt())
                return;

            // Chose the default brand to be updated
            var newDefaultBrandToSet = Brand.None;

            if (AppSettings.UserSettings.DefaultBrand != Brand.None && infoSessionBrands.Contains(AppSettings.UserSettings.DefaultBrand))
                newDefaultBrandToSet = AppSettings.UserSettings.DefaultBrand;
            else
            {
                // When parsing fails, Enum.TryParse writes the enum's default value into
                // newDefaultBrandToSet.
                if (_commandLineDefaultBrandString != null)
                    Enum.TryParse(_commandLineDefaultBrandString, true, out newDefaultBrandToSet);
            }

            // Only applies when the choice so far is not allowed; a lone server brand then wins
            // over everything else.
            if (!infoSessionBrands.Contains(newDefaultBrandToSet) && infoSessionBrands.Count == 1)
                newDefaultBrandToSet = infoSessionBrands.First();
            
            _brandPluginManager.AdjustPluginBrandsWithServerBrands(infoSessionBrands);
            
            // Update the configuration with the process brand list
            IApplicationConfiguration appConfig = _context.GetApplicationConfiguration();
            // The configuration is trimmed to the loaded brands after the plugin manager has
            // applied the server list, and before the brands are rebuilt from it.
            appConfig.RemoveUnloadedBrands(_brandPluginManager.LoadedBrands);


            CreateBrands(appConfig, _brandPluginManager, newDefaultBrandToSet);
            // Logos download in the background so signing in does not wait on image fetches.
            Task.Factory.StartNew(DownloadBrandsLogos);
        }

        /// <summary>
        /// Returns true after telling the presentation controller about the failure; returns false
        /// when the session can be used. A null session throws instead, leaving the reporting to
        /// the caller's catch.
        /// </summary>
        private bool IsOpenSessionFailed(ISession session)
        {
            if (session == null){
                throw new Exception(Resource.NullSession);

                
            }

            // An exact string comparison against a fixed compatibility value: any difference,
            // higher or lower, is treated as incompatible.
            if ("3.5.1.1" != session.Info.VersionInformation.ClientServerCompatibilityVersion)
            {
                _presentationController.LoginFailedCallback(new IncompatibleRemoteServiceException());
                return true;
            }

            if (session.Status != SessionStatus.Active)
            {
                _presentationController.LoginFailedCallback(new Exception(Resource.CannotOpenSession));
                return true;
            }

            return false;

        }

        /// <summary>
        /// Listen to sessionHandler.UserAuthenticateEvent 
        /// </summary>
        /// <param name="authenticatedUser"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        private bool SessionHandlerUserAuthenticateEvent(IAuthenticatedUser authenticatedUser, ICredentials credentials)
        {
            // When the server requires a password reset, the sign-in dialog closes and the
            // change-password dialog runs modally through the activity. If that dialog exists but
            // the password was not changed, the process exits. After a change, the user is set to
            // Basic authentication level, which relies on the concrete AuthenticatedUser type, and
            // the attached error handlers are dropped.
            if (authenticatedUser.UserOperationResult == UserOperationResult.ResetPasswordRequired)
            {
                _signInViewModel?.Close();

                _activity.UserAccountActions.ChangePassword(credentials);
                
                // A null view model means the dialog was never built, and in that case the process
                // is not ended.
                if (_changePasswordViewModel != null && !_changePasswordViewModel.IsPasswordChangeSuccessful)
                {
                    Environment.Exit(0);
                }

                ((AuthenticatedUser)authenticatedUser).UserAuthenticationLevel = UserAuthenticationLevel.Basic;
                AuthenticationErrorHandler = null; // Clear out registered Handler if Any
            }


            // ResetPasswordRequired is included so a user who has just changed the password still
            // goes through the subscription check below.
            if (authenticatedUser.UserOperationResult == UserOperationResult.Success
                || authenticatedUser.UserOperationResult == UserOperationResult.ResetPasswordRequired)
            {
                // A session without a valid subscription asks the user for one. With no offered
                // products the dialog opens in renewal mode; otherwise the offered products go to
                // the subscription service first, and the privileges of a chosen product replace
                // the user's privileges.
                if (authenticatedUser.SessionIsDegraded_NoValidSubscription)
                {
                    _signInViewModel?.Close();


                    // if there are no available subscriptions and user does not have a subscription, prompt for purchase
                    if (!authenticatedUser.AvailableSubscriptionProductInfos.AnyOpt())
                    {
                        RequestSubscription(isForRenewal: true);
                    }
                    else
                    {
                        var subscriptionService = _context.Get<ISubscriptionFeatureService>();
                        subscriptionService.SetAvailableProductInfosForSubscription(authenticatedUser.AvailableSubscriptionProductInfos);

                        var newPricingInfo = RequestSubscription(isForRenewal: false);

                        if (newPricingInfo != null)
                        {
                            ((AuthenticatedUser)authenticatedUser).Privileges = newPricingInfo.UserPrivileges;
                        }
                    }

                    AuthenticationErrorHandler = null; // Clear out registered Handler if Any
                }
            }
            // Always returns true, whatever happened above.
            return true;
        }

        /// <summary>
        /// Initializes the Controllers and Presentation window. Reinitialize them if we are using this method after 
        /// signing out(). It also ensures this method (and its code) executes on the UI thread.        
        /// </summary>
        /// <param name="reinit"></param>
        public void InvokeInitializeAndShowPresentationController(bool reinit)
        {
            // Uses the dispatcher held in the context, not the _dispatcherContext field. Calling
            // straight through when already on the UI thread avoids dispatching to itself.
            var dispatcherContext = _context.Get<IDispatcherContext>();

            if (dispatcherContext.CheckAccess())
            {
                InitializeAndShowPresentationController(reinit);
                return;
            }
            dispatcherContext.Invoke(() => InitializeAndShowPresentationController(reinit));
        }

        /// <summary>
        /// Only when auto-upgrade is enabled does it look for an installer with the fixed name
        /// MCUpdate.msi in the private label's update folder, then hands it to the update service,
        /// which installs it and quits. It returns that result, and false otherwise. Any exception
        /// clears the update folder (when the label is known) and returns false; errors from the
        /// clearing itself are ignored.
        /// </summary>
        public bool UpgradeSoftware()
        {
            // Initialised before the try so the catch can tell whether the label was read before
            // the failure.
            ClientAppPrivateLabel privateLabel = ClientAppPrivateLabel.None;

            try
            {
                privateLabel = _context.GetApplicationConfiguration().AppIdentity.PrivateLabel;
                if (IsAutoUpgradeEnabled())
                {
                    var files = Directory.GetFiles(DataHelper.GetAutoUpdateInstallerFolderPath(privateLabel), "MCUpdate.msi");
                    var filePath = files.FirstOrDefault();

                    if (! filePath.IsNullOrEmptyOrWhiteSpace() && File.Exists(filePath))
                    {
                        var applicationServices = GetSoftwareServiceInstance();
                        return applicationServices.InstallApplicationAndQuit(filePath, privateLabel);
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    if (privateLabel != ClientAppPrivateLabel.None)
                    {
                        DataHelper.EmptyDirectory(DataHelper.GetAutoUpdateInstallerFolderPath(privateLabel), true);
                    }
                }
                catch
                {
                    // ignored
                }
            }
            return false;
        }

        /// <summary>
        /// With reinit true, the main window is already set up (for example after a sign-out), so
        /// only the wait indicator is shown.
        /// </summary>
        public void InitializeAndShowPresentationController(bool reinit)
        {
            if (!reinit)
            {
                _presentationController.Initialize(null);
                _presentationController.InitializeActivityHeader();
                _presentationController.SetWelcomePage();
                _presentationController.ShowMainWindow();
            }

            ShowAuthenticatingWait();
        }

        /// <summary>
        /// Closes any previous sign-in dialog and builds a new one on the UI thread. The error
        /// handler is attached before the initial message is passed, which may be null. Each call
        /// adds another handler to AuthenticationErrorHandler.
        /// </summary>
        public virtual void SignIn(bool redirectToHome = false, IUser newUser = null, string errorMessage = null)
        {
            _dispatcherContext.Invoke(() =>
            {
                var view = _context.GetExportedService<ISignInWindowView>();

                if (_signInViewModel != null)
                    _signInViewModel.Close();
                _signInViewModel = new SignInViewModel(view, newUser)
                {
                    ClosedCommand = _cancelingSignInCommand
                };
            });

            if (_signInViewModel == null)
                return;

            AuthenticationErrorHandler += _signInViewModel.HandleAuthenticationError;
            _signInViewModel.HandleAuthenticationError(errorMessage);
            // The redirect value the dialog raises is not used; the redirectToHome given to this
            // SignIn call decides where the user lands.
            _signInViewModel.RequestSignIn += (cred, redirect) => OnRequestSignIn(cred, redirectToHome);

            if (IsWebToolSelector)
                return;

            _signInViewModel.ShowWindow();
        }


        /// <summary>
        /// Every call builds a new view model, handing over the previous one's UserProfileOptions
        /// and GetUserProfileOptions as the loader. Its submit goes to registration through
        /// OnRequestCreateNewAccount.
        /// </summary>
        public void CreateNewAccount(bool allowsSignIn = true, IUserInfo userInfo = null)
        {
            _dispatcherContext.Invoke(false, () => {
                var view = _context.GetExportedService<ICreateAccountWindowView>();
                _createAccountViewModel = new CreateAccountViewModel(view, allowsSignIn, _createAccountViewModel?.UserProfileOptions,
                                                                     GetUserProfileOptions, userInfo);
                
            });

            if (_createAccountViewModel == null) return;

            AuthenticationErrorHandler += _createAccountViewModel.HandleAuthenticationError;
            _createAccountViewModel.RequestCreateNewAccount += OnRequestCreateNewAccount;
            _createAccountViewModel.ShowModal();
        }

        public void ResetPassword(string email, IUser user = null)
        {
            // Cleared first so the null check below detects a view model that failed to build,
            // instead of finding the previous dialog.
            _resetPasswordViewModel = null;
            _dispatcherContext.Invoke(() =>
            {
                var view = _compositionContainer.GetExportedValue<IResetPasswordWindowView>();
                _resetPasswordViewModel = new ResetPasswordViewModel(view, user)
                {
                    Email = email
                };
            });

            if (_resetPasswordViewModel == null)
                return;

            // Reset and change-password dialogs attach HandleServerError rather than
            // HandleAuthenticationError, but they join the same delegate.
            AuthenticationErrorHandler += _resetPasswordViewModel.HandleServerError;
            _resetPasswordViewModel.RequestResetPassword += OnRequestResetPassword;
            _resetPasswordViewModel.ShowModal();
        }

        public void ChangePassword(ICredentials credentials = null)
        {
            // Cleared first for the same reason as in ResetPassword.
            // SessionHandlerUserAuthenticateEvent relies on this field to tell whether a change
            // succeeded.
            _changePasswordViewModel = null;
            _dispatcherContext.Invoke(false,() =>
            {
                var view = _context.GetExportedService<IChangePasswordWindowView>();
                _changePasswordViewModel = new ChangePasswordViewModel(view, credentials);
            });

            if (_changePasswordViewModel == null)
                return;

            AuthenticationErrorHandler += _changePasswordViewModel.HandleServerError;
            _changePasswordViewModel.RequestChangePassword += OnRequestChangePassword;
            _changePasswordViewModel.ShowModal();
        }

        public void ChangeEmailAddress()
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.ChangeEmailAddress, null, null);

            var vm = new ChangeEmailAddressViewModel(_context);
            var popup = _context.Get<IWindowPopupService>();
            popup.ShowDialog(vm);
        }

        /// <summary>
        /// Moves the sign-in work off the dialog's thread so server calls do not block it.
        /// </summary>
        private void OnRequestSignIn(ICredentials credentials, bool redirectHome)
        {
            Task.Factory.StartNew(() =>
            {
                RequestSignIn(credentials, redirectHome);
            });
        }

        /// <summary>
        /// StartSession catches and reports its own errors, so the catch here only sees what
        /// escapes from StartSession's own error handling. The guest prompt marker file is deleted
        /// after each request, whether or not sign-in succeeded.
        /// </summary>
        public void RequestSignIn(ICredentials credentials, bool redirectToHome)
        {


            _presentationController.ShowLoadingsFromDal();
            ShowAuthenticatingWait();
            try
            {
                StartSession(credentials, false, redirectToHome);
                DeleteCacheFile();
            }
            catch (Exception ex)
            {
                _presentationController.LoginFailedCallback(ex);
            }
        }

        /// <summary>
        /// Opens a session with the new credentials to register the user, without putting that
        /// session in the context. On success it hands the new user to the account dialog, shows
        /// the success message and tracks the event. The wait indicator is hidden in the finally
        /// block.
        /// </summary>
        private void RegisterNewUser(ICredentials newUserCredentials)
        {
            ShowAuthenticatingWait();

            if (newUserCredentials == null)
                return;

            try
            {
                // Refresh Session Info
                var sessionManager = new SessionManager(_sessionHandler);

                // Open/Create Session
                var session = sessionManager.OpenSession(newUserCredentials);

                if (IsOpenSessionFailed(session)) return;

                if (_createAccountViewModel != null)
                {
                    var message = String.Format(Resource.NewUserRegistrationSuccessMessage,
                                                newUserCredentials.UserName);

                    _createAccountViewModel.NewUser = session.Info.User;
                    _createAccountViewModel.NotifyEndUser(message);
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.AccountCreated, AnalyticsActivityName.NotifyUser);
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = ex.Message;
                if (ex is AuthenticationException)
                {
                    exceptionMessage = ((AuthenticationException) ex).GetAuthenticationExceptionMessages();
                }
                else if (ex is SystemException)
                {
                    exceptionMessage = new AuthenticationException(default(UserOperationResult).ToString()).GetAuthenticationExceptionMessages();
                }

                HandleAuthenticationError(exceptionMessage);
            }
            finally
            {
                HideAuthenticatingWait();
            }
        }

        /// <summary>
        /// Errors while deleting the marker file are ignored, so callers never fail because of it.
        /// </summary>
        private void DeleteCacheFile()
        {
            try
            {
                if (File.Exists(GetGuestUserLoginPromptCacheFilePath()))
                {
                    File.Delete(GetGuestUserLoginPromptCacheFilePath());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns at once when no reset dialog is open. The return for an empty address is inside
        /// the try, so the finally still hides the dialog's overlay.
        /// </summary>
        private void RequestResetPassword(string emailAddress, IUser user = null)
        {
            if (_resetPasswordViewModel == null) return;

            try
            {
                if (string.IsNullOrEmpty(emailAddress)) return;
                var result = _miviNorClient.BaseServiceNoSessionClient.ResetUserPassword(emailAddress);
                // A Failed result means no user was found for that address and gets its own
                // message; other non-success results use the generic text for that result.
                if (result.UserOperationResult != UserOperationResult.Success)
                {
                    HandleAuthenticationError(result.UserOperationResult == UserOperationResult.Failed
                                                  ? Resource.UserNotFoundToResetPassword
                                                  : DataHelper.GetUserOperationResultMessages(result.UserOperationResult));
                }
                else
                {
                    // On success the dialog closes, the address is remembered for the next
                    // sign-in, and a background task shows the notification. It then waits for the
                    // message box task, if any, before reopening sign-in redirected home.
                    _resetPasswordViewModel.Close();
                    AppSettings.UserSettings.PreviousLoginEmail = emailAddress;
                    Task.Factory.StartNew(() =>
                    {
                        _activity.MessageActions.ShowNotification(Resource.ForgotPassword,
                                                                  Resource.PasswordResetSuccessful, false);
                        NotificationWindowViewModel.MessageBoxTask?.Wait();

                        _activity.UserAccountActions.SignIn(true, user);
                    });
                }
            }
            catch (Exception ex)
            {
                HandleAuthenticationError(ex.Message);
            }
            finally
            {
                _resetPasswordViewModel.IsOverlayVisible = false;
            }
        }

        /// <summary>
        /// Empty passwords or a missing dialog return before the try. A non-success result is
        /// reported through the error handlers, with InvalidValue mapped to the
        /// wrong-current-password message.
        /// </summary>
        private void RequestChangePassword(string oldPassword, string newPassword)
        {
            if (_changePasswordViewModel == null || string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword)) return;

            try
            {
                var result = _sessionHandler.ChangeUserPassword(oldPassword, newPassword);
                if (result.UserOperationResult != UserOperationResult.Success)
                {
                    HandleAuthenticationError(result.UserOperationResult == UserOperationResult.InvalidValue
                                                  ? Resource.IncorrectPasswordChange
                                                  : DataHelper.GetUserOperationResultMessages(
                                                      result.UserOperationResult));
                }
                else
                {
                    _changePasswordViewModel.OnPasswordChangeSuccessful();
                }
            }
            catch (Exception ex)
            {
                HandleAuthenticationError(ex.Message);
            }
            finally
            {
                _changePasswordViewModel.IsOverlayVisible = false;
            }
        }


        /// <summary>
        /// The create, validate, reset and change request handlers below each move their work onto
        /// a thread-pool task so the dialog that raised the request is not blocked by the server
        /// call.
        /// </summary>
        private void OnRequestCreateNewAccount(ICredentials credentials)
        {
            Task.Factory.StartNew(() =>
            {
                RegisterNewUser(credentials);
            });
        }

        private void OnValidateUserAccount(ICredentials credentials)
        {
            Task.Factory.StartNew(() =>
            {
                ValidateUserAccount(credentials);
            });
        }

        /// <summary>
        /// Checks the entered details against the session kept by StartSession during GDPR consent.
        /// When verification returns false nothing is shown. On success the user's information is
        /// reloaded into that session and the dialog is told.
        /// </summary>
        private void ValidateUserAccount(ICredentials credentials)
        {
            if (credentials == null)
                return;

            try
            {
                if ( _newSessionOnTermsConsent.VerifyUserInfo(credentials) )
                {
                    _newSessionOnTermsConsent.GetUserInformation(_newSessionOnTermsConsent.Info.User);
                    var message = Resource.UserInfoValidationSuccessMessage;

                    _createAccountViewModel.NotifyEndUser(message);
                    AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.PendingUserInfoValidationSuccess,
                                                                               AnalyticsActivityName.NotifyUser);

                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = ex.Message;
                if (ex is AuthenticationException)
                {
                    exceptionMessage = ((AuthenticationException) ex).GetAuthenticationExceptionMessages();
                }
                else if (ex is SystemException)
                {
                    exceptionMessage = new AuthenticationException(default(UserOperationResult).ToString()).GetAuthenticationExceptionMessages();
                }

                HandleAuthenticationError(exceptionMessage);
            }
        }

        private void OnRequestResetPassword(string emailAddress, IUser user = null)
        {
            Task.Factory.StartNew(() =>
            {
                RequestResetPassword(emailAddress, user);
            });
        }

        private void OnRequestChangePassword(string oldPassword, string newPassword)
        {
            Task.Factory.StartNew(() =>
            {
                RequestChangePassword(oldPassword, newPassword);
            });
        }

        public void SetupDispatcherContext(IDispatcherContext dispatcherContext)
        {
            _dispatcherContext = dispatcherContext;
        }

        /// <summary>
        /// With no pending agreements the app starts immediately. Otherwise DisclaimerAgreed is
        /// attached before the disclaimer opens, because accepting it is what starts the app;
        /// declining closes the main window. Each call attaches the handler again.
        /// </summary>
        public void ShowDisclaimerAndInitializeApp()
        {
            var documents = GetPendingLicenseAgreements();

            if (!documents.Any())
            {
                InvokeInitializeAndShowPresentationController(false);
                return;
            }

            _messageController.UserAgreedDisclaimer += DisclaimerAgreed;

            bool accepted = _messageController.ShowDisclaimer(Resource.Disclaimer, true, documents);

            if (!accepted)
            {
                _presentationController.CloseMainWindow();
            }
        }

        /// <summary>
        /// Every call also deletes consent records in the old format, for the app and for each
        /// configured brand. The app EULA is listed when the user has not agreed to it, and,
        /// outside Mc apps, each non-blank brand EULA not yet agreed to. For example, with the app
        /// agreed and two brands, one agreed and one not, the result holds one brand EULA.
        /// </summary>
        public IList<string> GetPendingLicenseAgreements()
        {
            List<string> documents = new List<string>();

            var configuration = _context.GetApplicationConfiguration();


            // Delete old agreement since all legal agreements are replaced with a new single EULA
            DisclaimerHandler.DeletePreviousUserAgreementConsent();

            if (!DisclaimerHandler.HasCurrentUserAgreedToMiviNor())
            {
                documents.Add(configuration.AppIdentity.AppEULA);
            }

            if (!configuration.AppIdentity.PrivateLabel.IsMcApp())
            {
                var brandCatalogActions = _context.Get<IBrandCatalogActions>();

                foreach (var brand in configuration.BrandList)
                {
                    // Delete old agreement since all legal agreements are replaced with a new single EULA
                    DisclaimerHandler.DeletePreviousUserAgreementConsent(brand);

                    if (!DisclaimerHandler.HasCurrentUserAgreedToBrand(brand))
                    {
                        string brandEULA = brandCatalogActions.GetEULA(brand);
                        if (!string.IsNullOrWhiteSpace(brandEULA))
                        {
                            documents.Add(brandEULA);
                        }
                    }
                }
            }
            return documents;
        }

        /// <summary>
        /// The app EULA always comes first, even when blank. Outside Mc apps, blank brand EULAs are
        /// filtered out.
        /// </summary>
        public IEnumerable<string> GetAllLicenceAgreements()
        {
            List<string> documents = new List<string>();

            var configuration = _context.GetApplicationConfiguration();

            documents.Add(configuration.AppIdentity.AppEULA);

            if (!configuration.AppIdentity.PrivateLabel.IsMcApp())
            {
                documents.AddRange(configuration.AppIdentity.BrandsEULAs.Where(eula => !string.IsNullOrWhiteSpace(eula)));
            }

            return documents;
        }

        /// <summary>
        /// Does not wait for the connect task; it is still available through ConnectAndSignInTask.
        /// </summary>
        public void InitializeAsync(bool reinit = false)
        {
            InvokeInitializeAndShowPresentationController(reinit);
            ConnectAndSignInAsync(reinit);
        }

        /// <summary>
        /// Runs on a background task. After a successful Connect, Parallel.Invoke opens the session
        /// (or shows sign-in) and sets up analytics at the same time, and waits for both. The
        /// expiry flag is cleared whether connecting succeeded or not.
        /// </summary>
        public Task<bool> ConnectAndSignInAsync(bool reinit = false)
        {
            return ConnectAndSignInTask = Task.Factory.StartNew(() => 
            {
                if (Connect(reinit))
                {
                    Parallel.Invoke(
                        () =>
                        {
                            // With saved credentials the session opens with redirect to home;
                            // otherwise the wait indicator goes away and the sign-in dialog opens.
                            if (_sessionHandler.CanOpenSessionWithSavedUser())
                                StartSession(null, reinit, true);
                            else
                            {
                                HideAuthenticatingWait();
                                _activity.UserAccountActions.SignIn(true);
                            }
                        }, () =>
                        {
                            // Runs alongside the session branch, so InitializeAnalytics may find
                            // no active session yet and use the guest id;
                            // ReinitializeAnalyticsOnUserSignIn builds the parameters again.
                            _sessionHandler.UpdateAnalyticsSettings();
                            InitializeAnalytics();
                        });

                    _sessionEndedOrExpiredHandled = false;
                    return true;
                }

                _sessionEndedOrExpiredHandled = false;
                return false;
            });
        }

        /// <summary>
        /// Uses the user only while the session is Active, otherwise the id "guestuser". Analytics
        /// settings come from the session when there is one, else from the session handler, so
        /// Connect must have run. The parameters are handed to the analytics manager and also
        /// returned.
        /// </summary>
        public IAnalyticsParameters InitializeAnalytics()
        {
            var session = _context.GetSession();
            var user = session != null && session.Status == SessionStatus.Active ? session.Info.User : null;

            var userId = user?.Info.Id.ToString() ?? "guestuser";

            var applicationConfiguration = _context.GetApplicationConfiguration();

            AnalyticsParameters parameters = new AnalyticsParameters()
            {
                AppVersion = "3.5.1.465",
                CurrentBrand = ClientBranding.Instance.SelectedBrand?.Brand ?? Brand.None,
                IsTrackingEnabled = applicationConfiguration.EnableAnalytics,
                PrivateLabel = applicationConfiguration.AppIdentity.PrivateLabel,
                ServerType = applicationConfiguration.ConnectToServerType,
                SessionGuid = AppLocalSettingsHandler.Default.GetAnalyticsSessionToken(userId),
                UserLanguage = Resource.Culture.ToString(),
                UserId = userId,
                PartnerName = user?.PartnerName,
                AnalyticsSettings = session?.GetAnalyticsSettings() ?? _sessionHandler.AnalyticsSettings,
                IsInTestingMode = applicationConfiguration.EnableAnalyticsTestMode,
                TestModeRegisterAllData = applicationConfiguration.AnalyticsTestModeAllData,
                TestingModeFilePath = applicationConfiguration.AnalyticsTestModeFilePath
            };
            
            AppAnalyticsSession.Instance.AnalyticsManager.Initialize(parameters);

            return parameters;
        }

        /// <summary>
        /// Rebuilds analytics for the current user, then records the profile event with the
        /// Enterprise dimension set to that user id.
        /// </summary>
        public void ReinitializeAnalyticsOnUserSignIn()
        {
            var analyticsParameters = InitializeAnalytics();
            var enterpriseUserProfile = new Dictionary<AnalyticsActivityCustomDimension, string>
                {
                    { AnalyticsActivityCustomDimension.Enterprise, analyticsParameters.UserId }
                };
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.SelectUserProfile, AnalyticsActivityName.EnterpriseUser, null, enterpriseUserProfile);
        }

        /// <summary>
        /// Returns the default UserOperationResult when there is no session or impersonation
        /// returns nothing. Brand plugins are passed because the brand folder path is never blank.
        /// Only a successful impersonation refreshes the user context, as a re-sign-in with
        /// redirect to home.
        /// </summary>
        public UserOperationResult StartImpersonateUser(string impersonatedUserEmailAddress, string requesterPassword)
        {
            var session = _context.GetSession();
            string brandFolderPath = GetBrandFolderPath();
            var impersonatedUser = session?.ImpersonateUser(impersonatedUserEmailAddress, requesterPassword, brandFolderPath.IsNullOrEmptyOrWhiteSpace() ? null 
                                                               :_brandPluginManager.GetSupportedBrandPlugins(brandFolderPath));

            if (impersonatedUser != null)
            {
                if (impersonatedUser.AuthenticatedUser.UserOperationResult == UserOperationResult.Success)
                {
                    // Refresh the User Context
                    RefreshUserSession(session, true, true);
                }

                return impersonatedUser.AuthenticatedUser.UserOperationResult;
            }
            return default(UserOperationResult);
        }

        /// <summary>
        /// Restores the original user and refreshes the context without registering with the
        /// notification manager again.
        /// </summary>
        public void LogoutImpersonatedUser()
        {
            var session = _context.GetSession();
            if (session != null)
            {
                session.RevertImpersonatedSession();
                // Refresh the User Context
                RefreshUserSession(session, true, true, registerWithNotificationManagerNeeded: false);
              
            }
        }

        /// <summary>
        /// The session is stored first because the material service, tool selection client and
        /// presentation controller all read it from the context. Brands are adjusted before
        /// ConfigureInitialBrand because that reads the selected brand. Registered users then start
        /// contact retrieval and the server tasks timer.
        /// </summary>
        private void RefreshUserSession(ISession session, bool reSignIn, bool redirectHome,
                                        bool registerWithNotificationManagerNeeded = true)
        {
            _context.Set(session);
            _context.Set<IWorkpieceMaterialService>(new WorkpieceMaterialService(_context.GetProvider<IMaterialProvider>()));

            AdjustClientBrandsToBeSupported(session.Info.SessionBrands);
            ConfigureInitialBrand();
            ClientBranding.Instance.OnSwitchBrand = _presentationController.OnSwitchBrand;
            _context.Get<IToolSelectionClient>().Initialize(_context.GetApplicationSettings(), true);
            _presentationController.LoginSucceeded(session, reSignIn, redirectHome, registerWithNotificationManagerNeeded);

            // Collect the rest of the Notifications
            if (session.Info.User.Info.UserType.IsRegisteredKind())
            {
                session.Info.User.DataProvider.UserContactsProvider.StartRetrievingContactsTasks();
                _activity.TaskManagerActions.StartServerTasksTimer();
            }

            // For non-guest users of a brand that supports inventory, the cache loads on a
            // background task before the refresh runs. Only the refresh is wrapped, so a failed
            // refresh leaves the loaded cache in place.
            if (ClientBranding.Instance.SelectedBrand.CanUseInventorySystem)
            {
                if (!session.Info.User.IsGuest)
                {
                    Task.Run(() =>
                    {
                        session.Info.User.DataProvider.InventoryDataProvider.LoadInventoryCache(true);
                        try
                        {
                            session.Info.User.DataProvider.InventoryDataProvider.RefreshCurrentUserInventoryItems();
                        }
                        catch (Exception)
                        {
                            //OK
                        }
                    });
                    
                }
            }

        }


        /// <summary>
        /// Replaces the guest prompt marker with one holding the current UTC time. Any failure is
        /// ignored.
        /// </summary>
        private void CreateLoginPromptCacheFile()
        {
            var filePath = GetGuestUserLoginPromptCacheFilePath();
            try
            {
                DeleteCacheFile();
                using (var sr = new StreamWriter(filePath))
                {
                    sr.Write(DateTime.UtcNow);
                    sr.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only AggregateException is handled; any other exception from CreateSessionHandler goes
        /// up to ConnectAndSignInAsync's task. Returns true only when the handler was created;
        /// every handled failure is reported to the user and returns false.
        /// </summary>
        public bool Connect(bool reinit = false)
        {
            try
            {
                CreateSessionHandler();
                return true;
            }
            catch (AggregateException ex)
            {
                // Uses the innermost exception, or the aggregate itself when there is none. The
                // cast gives null when that exception is not a WebException.
                var wex = MiviNor.Common.Core.Exceptions.ExceptionExtensions.GetInnermostOrThis(ex) as WebException;
                if (wex != null)
                {
                    // With proxy authentication disabled in user settings, both proxy cases are
                    // skipped and the error is reported as a plain connection failure.
                    if (!UserSettingsConfiguration.Instance.DisableProxyAuthentication)
                    {
                        var response = wex.Response as HttpWebResponse;
                        // On HTTP 407 with proxy authentication allowed, the user is asked for
                        // proxy credentials, and the retry runs from that dialog.
                        if (response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            OnProxyAuthenticationRequired(response, ex, reinit);
                            return false;
                        }
                        // The mobile stack gives no HTTP response: a connection its proxy refused goes to the
                        // presentation controller, whose mobile form asks for the proxy's user name and password.
                        if (response == null && wex.Status == WebExceptionStatus.ConnectFailure && new ClientWebServiceExceptionParser(ex).IsUsingClientProxy)
                        {
                            _presentationController.LoginFailedCallback(ex);
                            return false;
                        }
                    }
                    _presentationController.HttpConnectionFailedCallback(ex);
                    return false;
                }

                // An aggregate without a WebException inside is reported as a connection failure
                // too.
                _presentationController.HttpConnectionFailedCallback(ex);
            }
            return false;
        }


        /// <summary>
        /// Fetches private label settings, loads brand plugins, shows the disclaimer on the UI
        /// thread, then checks for updates. Returns false only when the installed version is marked
        /// as mandatory to replace; any exception is ignored and the result is true.
        /// </summary>
        private bool SetupAppCaplBrandSettings()
        {
            try
            {
                // Get the private label from the server
                GetClientAppPrivateLabelSettings();
                // Handle Plugins Not Only Webtool
                InitializeBrandPluginAndSetSelectedBrand();
                
                var dispatcherContext = _context.Get<IDispatcherContext>();

                if (dispatcherContext.CheckAccess())
                {
                    ShowDisclaimerAndInitializeApp();
                }
                else
                {
                    dispatcherContext.Invoke(ShowDisclaimerAndInitializeApp);
                }

                CheckForUpdates();

                if (IsCurrentSoftwareVersionExpired())
                {
                    HideWaitCursor();
                    return false;
                }
            }
            catch (Exception)
            {
                
            }
            return true;
        }
        
        /// <summary>
        /// GetBrandFolderPath always returns a non-null value, so plugins are always loaded here
        /// under the static lock. The manager is stored in the context as catalog actions and in
        /// the IoC container, then the server's brand plugin settings are loaded once.
        /// </summary>
        public void InitializeBrandPluginAndSetSelectedBrand()
        {
            IBrandPluginManager pluginManager = null;
            var brandPluginPath = GetBrandFolderPath();
            if (brandPluginPath != null)
            {
                lock (_loadBrandPluginsLock)
                {
                    pluginManager = LoadBrandPlugins(_context.Get<IApplicationConfiguration>(),
                                                     brandPluginPath, _commandLineDefaultBrandString, _iocContainer);

                    _context.Set<IBrandCatalogActions>(pluginManager);
                    _iocContainer.Register(pluginManager);

                }
            }
            PluginManager = pluginManager;

            GetClientBrandPluginSettings();
        }

        /// <summary>
        /// A fixed relative folder name, which is then passed to LoadBrandPlugins.
        /// </summary>
        private string GetBrandFolderPath()
        {
            return "Brands";

        }
        /// <summary>
        /// With no selected brand, the manufacturer picker opens on the UI thread forced to choose
        /// a default. Otherwise the brand is added to the user's recent brands.
        /// </summary>
        private void ConfigureInitialBrand()
        {
            var dispatcherContext = _context.Get<IDispatcherContext>();

            if (ClientBranding.Instance.SelectedBrand == null)
            {
                dispatcherContext.DoNotInvokeNextCall();
                dispatcherContext.Invoke(() =>
                {
                    ShowManufacturerOptions(true);
                });
                return;
            }
            
            AppLocalSettingsHandler.Default.AddRecentBrandToUserSettings(ClientBranding.Instance.SelectedBrand.Brand.ToString());
        }

        /// <summary>
        /// The dialog runs on the UI thread. Logging in saves the credentials for the proxy's URI
        /// and reruns ConnectAndSignInAsync with the same reinit, so another 407 opens this dialog
        /// again. Cancelling reports the original exception and hides the wait indicator.
        /// </summary>
        private void OnProxyAuthenticationRequired(HttpWebResponse response, Exception exception, bool reinit = false)
        {
            _dispatcherContext.Invoke(() =>
            {
                var win = _context.GetExportedService<IProxyAuthView>();
                var vm = new ProxyAuthenticationViewModel(win)
                {
                    ProxyAddress = response.ResponseUri.ToString(),
                    OnLogIn = (userName, password) =>
                    {
                        Task.Factory.StartNew(() =>
                        {
                            UserSettingsConfiguration.Instance.SetProxyCredentials(response.ResponseUri.ToString(), userName, password);
                            ConnectAndSignInAsync(reinit);
                        });
                    },
                    OnCancelled = () => { _presentationController.LoginFailedCallback(exception); HideAuthenticatingWait(); }
                };

                vm.ShowWindow();
            });
        }

        /// <summary>
        /// Callback passed to the session handler. The lock serialises calls, and nothing happens
        /// once the main view is closing. Saved credentials are deleted unless the user chose to
        /// stay signed in. Only the first call per connect cycle shows the notice, closes the
        /// session and re-initialises.
        /// </summary>
        protected virtual void OnSessionEndedOrExpired()
        {
            lock (this)
            {
                if (_isShuttingDown)
                    return;

                if (!_context.GetUser().Info.KeepMeSignedInOnThisMachine)
                {
                    _sessionHandler.DeleteSavedUserInfo();
                }

                if (!_sessionEndedOrExpiredHandled)
                {
                    _activity.MessageActions.ShowNotification(Resource.SessionExpiredOrEnded, Resource.PressContinueToRelogin, false);
                    _sessionEndedOrExpiredHandled = true;
                    _context.GetSession().Close(false);
                    // ReInitialize only proceeds when the closed session is no longer Active.
                    ReInitialize();
                }
            }
        }

        public bool OnSessionEnding()
        {
            return _presentationController.OnSessionEnding();
        }

        public void OnMainViewClosing()
        {
            _isShuttingDown = true;
        }

        /// <summary>
        /// Closes any open sign-in dialog. Without a session there is nothing to sign out, so
        /// analytics and the server are left alone.
        /// </summary>
        public void SignOut()
        {
            if (_signInViewModel != null)
            {
                _signInViewModel.Close();
            }

            if (_context.GetSession() != null)
            {
                AppAnalyticsSession.Instance.AnalyticsManager.ForceEndSession(AnalyticsActivityName.SignOut, null);
                _context.GetSession().SignOutCurrentUser();
            }
        }

        /// <summary>
        /// Modal mode starts on the caller's thread. The sign-out steps run on the default
        /// scheduler, and the continuation goes back to the UI thread. ContinueWith without options
        /// runs even when an earlier step throws, so modal mode always ends.
        /// </summary>
        public virtual void SignOutAndReinitializeApp()
        {
            _activity.ApplicationActions.StartModalMode(true, Resource.PleaseWait);
            new TaskFactory(TaskScheduler.Default)
                .StartNew(() =>
                {
                    _activity.ApplicationActions.ResetActivityHeaderViewModel();
                    _activity.UserAccountActions.SignOut();
                    _activity.WelcomeActions.ShowWelcomePage();
                    _activity.TaskManagerActions.RemoveAllTasks();
                    _activity.TaskManagerActions.StopServerTasksTimer();

                }).ContinueWith(x => _dispatcherContext.Invoke(() =>
                {
                    _activity.UserAccountActions.ReInitialize();
                    _activity.ApplicationActions.EndModalMode();
                })
                    );
        }

        /// <summary>
        /// Uses the session handler's version handler when there is one, else a new one over the
        /// base client. The update is downloaded and installed only when the configuration lists at
        /// least one brand.
        /// </summary>
        public virtual void DownloadInstallApplication()
        {
            var versionHandler = _sessionHandler?.VersionHandler;
            if (versionHandler == null)
            {
                versionHandler = new VersionHandler(_miviNorClient);
            }

            if (_applicationServices == null)
            {
                _applicationServices = _context.GetExportedService<IApplicationServices>();
            }

            var applicationConfiguration = _context.GetApplicationConfiguration();

            if (applicationConfiguration.BrandList != null && applicationConfiguration.BrandList.Any())
            {
                _activity.ApplicationActions.ShowWait(Resource.DownloadingSoftwareUpdate);
                var applicationServices = GetSoftwareServiceInstance();
                applicationServices.InstallSoftwareUpdate(versionHandler);
            }
        }

        /// <summary>
        /// The server authenticates the account. The credentials are flagged as internal based on
        /// the concrete account info type. On success any matching cached entry is replaced. The
        /// last opened order brand is recorded whether or not login succeeded.
        /// </summary>
        public ILoginResultInfo<IPurchasingAccountInfoExt> LoginToPurchasingAccount(List<Brand> brands, 
                                                                                    IPurchasingAccountInfoExt purchasingAccountInfo, 
                                                                                    string password, 
                                                                                    string userName)
        {
            var securedCredentials = new SecuredCredentials(password, userName);
            var result = _context.GetSession().AuthenticatePurchasingAccount(brands, securedCredentials, purchasingAccountInfo);
            {
                if ( result.LoginInfo is IRalteViaAccountInfoExt ralteViaAccountInfo)
                {
                    securedCredentials.IsInternalAccount = ralteViaAccountInfo.IsInternal;
                }
                else if ( result.LoginInfo is IDalnovelCenterAccountInfoExt dalnovelCenterAccountInfoExt)
                {
                    securedCredentials.IsInternalAccount = dalnovelCenterAccountInfoExt.IsInternal;
                }

                if (result.Success)
                {
                    var session = _context.GetSession();
                    RemovedCachedCredentialsIfAny(purchasingAccountInfo, brands);
                    session.PurchasingAccountCachedCredentials.TryAdd(result.LoginInfo, securedCredentials);
                }

                _context.GetProvider<IECommerceDataProvider>().SetLastOpenedOrderBrand(brands, purchasingAccountInfo);
            }
            
            return result;
        }

        // This method should be used to remove cached credentials if account info restricts access
        // only to particular brand(s) and cached credentials were obtained without restriction within
        // the session by opening an ECommerce page for a brand which has no restrictions.
        private void RemovedCachedCredentialsIfAny(IPurchasingAccountInfoExt purchasingAccountInfo, List<Brand> brands)
        {
            var session = _context.GetSession();

            // An entry matches on Id and Type. When the account is limited to certain brands, the
            // brand sets must also be equal in any order: restricted [B, A] against requested [A,
            // B] matches, against [A] it does not. FirstOrDefault gives a pair with null key and
            // value when nothing matches, which is what the default comparison below checks for.
            var resultCachedCred =   session.PurchasingAccountCachedCredentials
                                              .FirstOrDefault(x => x.Key.Id == purchasingAccountInfo.Id 
                                                                && x.Key.Type == purchasingAccountInfo.Type
                                                                && (purchasingAccountInfo.RestrictedToBrands == null
                                                                    || purchasingAccountInfo.RestrictedToBrands.OrderBy(r => r).SequenceEqual(brands.OrderBy(b => b)))) ;

            if ( !resultCachedCred.Equals(default(KeyValuePair<IPurchasingAccountInfoExt, ISecuredCredentialsBase>)) )
            {
                session.PurchasingAccountCachedCredentials.TryRemove(resultCachedCred.Key, out _);
            }
        }

        /// <summary>
        /// Caches credentials without any server call. The result is built straight from the
        /// account info, and the cached entry is replaced only when that result reports success.
        /// </summary>
        public ILoginResultInfo<IPurchasingAccountInfoExt> CachePurchasingAccount(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo,
                                                                                  string password, string userName)
        {
            var securedCredentials = new SecuredCredentials(password, userName);
            var result = new LoginResultInfo<IPurchasingAccountInfoExt>(purchasingAccountInfo);

            if (result.Success)
            {
                RemovedCachedCredentialsIfAny(purchasingAccountInfo, brands);
                _context.GetSession().PurchasingAccountCachedCredentials.TryAdd(result.LoginInfo, securedCredentials);
            }

            _context.GetProvider<IECommerceDataProvider>().SetLastOpenedOrderBrand(brands, purchasingAccountInfo);
            return result;
        }

        /// <summary>
        /// Returns null without a session or account info. The session is looked up by ISession
        /// type here rather than through GetSession.
        /// </summary>
        public ISecuredCredentialsBase GetEcommerceLoginCredentials(List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            var session = _context.Get<ISession>();

            if (session == null)
                return null;

            var lastOpenedOrderBrand = _context.GetProvider<IECommerceDataProvider>().GetLastOpenedOrderBrand();

            if (purchasingAccountInfo == null)
                return null;

            // Same matching rule as RemovedCachedCredentialsIfAny: Id and Type, plus an equal
            // brand set when the account is brand-restricted.
            var resultCachedCred = session.PurchasingAccountCachedCredentials
                                            .FirstOrDefault(x => x.Key.Id == purchasingAccountInfo.Id 
                                                                 && x.Key.Type == purchasingAccountInfo.Type
                                                                 && (purchasingAccountInfo.RestrictedToBrands == null
                                                                    || purchasingAccountInfo.RestrictedToBrands.OrderBy(r => r).SequenceEqual(brands.OrderBy(b => b))));


            var alreadyLoggedIn = false;

            // The account counts as already logged in when the last opened order brand has the
            // same Id, Name and Type.
            if (lastOpenedOrderBrand != null)
            {
                alreadyLoggedIn = lastOpenedOrderBrand.Id == purchasingAccountInfo.Id &&
                                    lastOpenedOrderBrand.Name == purchasingAccountInfo.Name &&
                                    lastOpenedOrderBrand.Type == purchasingAccountInfo.Type;
            }
            
            // When the account is not already logged in and the cached user name equals the
            // account name, the login is repeated with the cached credentials. Its result is
            // ignored and the cached credentials are returned. Otherwise the cached credentials
            // come back only when the names match, else null.
            if (!alreadyLoggedIn)
            {
                if ( !resultCachedCred.Equals(default(KeyValuePair<IPurchasingAccountInfoExt, ISecuredCredentialsBase>))
                     && resultCachedCred.Value.UserName == purchasingAccountInfo.Name)
                {
                    LoginToPurchasingAccount(brands, purchasingAccountInfo,resultCachedCred.Value.Password, resultCachedCred.Value.UserName);
                    return resultCachedCred.Value;
                }
            }
            
            if (resultCachedCred.Value != null && resultCachedCred.Value.UserName == purchasingAccountInfo.Name)
            {
                return resultCachedCred.Value;
            }
            return null;
        }


        /// <summary>
        /// The second argument is true while agreements are still pending. All licences are listed,
        /// not just pending ones.
        /// </summary>
        public void DisplayDisclaimer()
        {
            bool accepted = !GetPendingLicenseAgreements().Any();
            _messageController.ShowDisclaimer(Resource.Disclaimer, !accepted, GetAllLicenceAgreements());
        }

        public void DisplayLicense(IEnumerable<string> licenses)
        {
            _messageController.ShowDisclaimer(Resource.LicenseTitle, false, licenses);
        }

        /// <summary>
        /// The view model is kept in a field so RefreshBrandLogos can update its logos after
        /// background downloads.
        /// </summary>
        public void ShowManufacturerOptions(bool forceDefault)
        {
            var view = _context.GetExportedService<ICatalogSearchListWindowView>();
            _catalogSearchListPageViewModel = new CatalogSearchListPageViewModel(_context, view, forceDefault, false);
            _catalogSearchListPageViewModel.ShowWindow();
        }

        /// <summary>
        /// Reads SelectedItem as soon as ShowWindow returns. It returns null when nothing is
        /// selected or the item is not a brand item.
        /// </summary>
        public Brand? ShowManufacturerOptions(List<Brand> userSelectableBrands)
        {
            var view = _context.GetExportedService<ICatalogSearchListWindowView>();
            _catalogSearchListPageViewModel = new CatalogSearchListPageViewModel(_context, view, userSelectableBrands, true);
            _catalogSearchListPageViewModel.ShowWindow();
            var selectedBrandItem = _catalogSearchListPageViewModel.SelectedItem as BrandCatalogItemViewModel;
            return selectedBrandItem?.Brand;
        }

        /// <summary>
        /// The wait indicator is hidden first. Exceptions HandleFaultExceptions deals with stop
        /// there; the rest are collected and shown.
        /// </summary>
        public void ShowException(Exception exception)
        {
            HideAuthenticatingWait();

            if (HandleFaultExceptions(exception))
                return;


            ExceptionsCollector.Add(exception);
            _messageController.ShowException(exception, true);
        }

        /// <summary>
        /// A web session exception reason is handled by returning true without showing anything.
        /// E-commerce faults get a notification instead of the generic exception dialog.
        /// </summary>
        private bool HandleFaultExceptions(Exception exception)
        {
            var webServiceParser = new ClientWebServiceExceptionParser(exception);

            var cloudWebSessionExceptionReason = webServiceParser.FirstMiviNorWebSessionExceptionReason;
            if (cloudWebSessionExceptionReason.HasValue)
            {
                return true;
            }

            if (webServiceParser.HasExceptionInformationOfType(typeof(MiviNorECommerceException)))
            {
                _messageController.ShowNotification(Resource.ECommerceServicesErrorTitle, ComposeECommerceErrorMessage(webServiceParser), false);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Gives an empty string when the parser holds no e-commerce exception information.
        /// </summary>
        public static string ComposeECommerceErrorMessage(ClientWebServiceExceptionParser parser)
        {
            StringBuilder message = new StringBuilder();

            if (parser.HasExceptionInformationOfType(typeof(MiviNorECommerceException)))
            {
                message.Append( Resource.ECommerceNotAvailable );

            }

            return message.ToString();
        }

        /// <summary>
        /// Records the app agreement, and brand agreements outside Mc apps, then starts the main
        /// window as a first-time initialisation.
        /// </summary>
        private void DisclaimerAgreed()
        {
            DisclaimerHandler.RegisterMiviNorAgreement();

            var configuration = _context.GetApplicationConfiguration();

            if (!configuration.AppIdentity.PrivateLabel.IsMcApp())
            {
                DisclaimerHandler.RegisterBrandsAgreement(configuration.BrandList);
            }

            InvokeInitializeAndShowPresentationController(false);
        }

        private void ShowAuthenticatingWait()
        {
            if (_presentationController != null)
                _presentationController.ShowWait();
        }

        private void HideAuthenticatingWait()
        {
            if (_presentationController != null)
                _presentationController.HideWait();
        }

        /// <summary>
        /// Sends the message to every handler attached to AuthenticationErrorHandler. Only when
        /// none is attached does it hide the wait indicator and reopen sign-in showing the message.
        /// </summary>
        private void HandleAuthenticationError(string errorMessage)
        {
            if (AuthenticationErrorHandler != null)
            {
                AuthenticationErrorHandler(errorMessage);
                return;
            }

            HideAuthenticatingWait();
            _activity.UserAccountActions.SignIn(true, null, errorMessage);
        }

        /// <summary>
        /// Checks the server only while no update status is stored in the context, so it runs once.
        /// A failure leaves the status unset, and the next call tries again.
        /// </summary>
        public void CheckForUpdates()
        {
            try
            {
                var updateStatus = _context.Get<ISoftwareUpdateStatusInfo>();
                if (updateStatus == null)
                {
                    var appConfig = _context.GetApplicationConfiguration();
                    IVersionHandler versionHandler = new VersionHandler(_miviNorClient);

                    var advice = versionHandler.CheckForUpdates(appConfig.AppIdentity.PrivateLabel);
                    SetSoftwareUpdateStatus(advice);
                }
                
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Downloads only when auto-upgrade is on, an update exists and the Windows user is an
        /// administrator. Errors are ignored.
        /// </summary>
        private void CheckAndDownloadInstaller()
        {
            try
            {
                if (!CanProceedForDownloadOrInstallSoftware()) return;

                DownloadLatestSoftware();
            }
            catch (Exception)
            {

            }
        }

        private bool CanProceedForDownloadOrInstallSoftware()
        {
            if (!IsAutoUpgradeEnabled()) return false;

            if (!IsSoftwareUpdateAvailable()) return false;

            return IsWindowUserHasAdminPrivileges();
        }

        /// <summary>
        /// The Mock server type never upgrades. Otherwise both the server-side flag and the user
        /// setting must be on.
        /// </summary>
        private bool IsAutoUpgradeEnabled()
        {
            var applicationConfiguration = _context.GetApplicationConfiguration();

            if (applicationConfiguration.ConnectToServerType == ServerType.Mock)
                return false;


            var appAutoUpdateEnabled = applicationConfiguration.AppIdentity.IsAppAutoUpdateEnabledFromServer;

            if (!appAutoUpdateEnabled)
                return false;

            if (!AppSettings.UserSettings.IsAutoUpdateEnabled)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the version handler from _sessionHandler, so Connect must already have run.
        /// </summary>
        private void DownloadLatestSoftware()
        {
            var versionHandler = _sessionHandler.VersionHandler;

            var softwareService = GetSoftwareServiceInstance();
            softwareService.DownloadLatestSoftwareAsync(versionHandler, _context.GetApplicationConfiguration().AppIdentity.PrivateLabel);
        }

        /// <summary>
        /// Created on first use and stored in the context, so later calls share the same service
        /// instance.
        /// </summary>
        private ISoftwareUpdateService GetSoftwareServiceInstance()
        {
            var updateService = _context.Get<ISoftwareUpdateService>();
            if (updateService == null)
            {
                updateService = new SoftwareUpdateService();
                _context.Set(updateService);
            }
            return updateService;
        }

        /// <summary>
        /// No stored status counts as no update.
        /// </summary>
        private bool IsSoftwareUpdateAvailable()
        {
            var updateStatus = _context.Get<ISoftwareUpdateStatusInfo>();

            return updateStatus != null && updateStatus.UpdateStatus != SoftwareUpdateStatus.NotAvailable;
        }

        /// <summary>
        /// True only for a stored NewVersionMandatory status.
        /// </summary>
        public bool IsCurrentSoftwareVersionExpired()
        {
            var updateStatus = _context.Get<ISoftwareUpdateStatusInfo>();

            return updateStatus != null && updateStatus.UpdateStatus == SoftwareUpdateStatus.NewVersionMandatory;
        }

        private bool IsWindowUserHasAdminPrivileges()
        {
            if (_applicationServices == null)
            {
                _applicationServices = _context.GetExportedService<IApplicationServices>();
            }

            return _applicationServices.HasAdministratorPrivileges();
        }

        private string GetLargestInstallerVersion(string[] installerVersionFiles)
        {
            var largestInstallerVersion = new Version("0.0.0.0");
            foreach (var path in installerVersionFiles)
            {
                var installerFileName = Path.GetFileNameWithoutExtension(path);
                if (installerFileName.IsNullOrEmptyOrWhiteSpace()) continue;

                var delimiterIndex = installerFileName.LastIndexOf("_");
                // Skips names with no underscore or one that ends with it, where no version text
                // follows.
                if (delimiterIndex < 0 || delimiterIndex == installerFileName.Length - 1) continue;

                var installerFileVersion = installerFileName.Substring(delimiterIndex + 1);
                var installerFileVersionSplit = installerFileVersion.Split('.');
                if (installerFileVersionSplit.Length != 4) continue;

                var isVersionCorrect = installerFileVersionSplit.All(x => int.TryParse(x, out int t));
                if (isVersionCorrect)
                {
                    var currentInstallerVersion = new Version(installerFileVersion);
                    if (currentInstallerVersion > largestInstallerVersion)
                    {
                        largestInstallerVersion = currentInstallerVersion;
                    }
                }
            }
            return largestInstallerVersion.ToString();
        }

        /// <summary>
        /// The status goes into the context before the presentation controller refreshes, because
        /// the refresh reads it from there.
        /// </summary>
        private void SetSoftwareUpdateStatus(IClientVersionUpgradeAdviceV1 advice)
        {
            _context.Set<ISoftwareUpdateStatusInfo>( new SoftwareUpdateStatusInfo(advice));
            _presentationController.UpdateSoftwareStatus();
        }

        /// <summary>
        /// Without a user, or for a guest, nothing changes. Otherwise WorkgroupId is set only for a
        /// workgroup that has members, and null otherwise.
        /// </summary>
        public void GetUserWorkGroup()
        {
            var currentUser = _context.GetUser();

            if (currentUser == null || currentUser.IsGuest)
                return;

            var workgroupData = _context.GetProvider<IWorkgroupDataProvider>().GetCurrentUserWorkgroup();

            currentUser.WorkgroupId = workgroupData?.WorkgroupInfo != null && workgroupData.WorkgroupInfo.Members.Count > 0 ? workgroupData.WorkgroupInfo.Id : (int?)null;
        }

        /// <summary>
        /// Fetches settings for the current private label and stores them on the app identity. When
        /// the server call fails, the helper returns null and null is stored.
        /// </summary>
        public void GetClientAppPrivateLabelSettings()
        {
            var clientAppPrivateLabelSettings = GetClientAppPrivateLabelSettings(_context.GetApplicationConfiguration().AppIdentity.PrivateLabel.ToString());
            _context.GetApplicationConfiguration().AppIdentity.SetPrivateLabelSettings(clientAppPrivateLabelSettings);
        }

        /// <summary>
        /// Errors are logged and become a null result instead of propagating.
        /// </summary>
        private IClientAppPrivateLabelSettings GetClientAppPrivateLabelSettings(string clientAppPrivateLabel)
        {
            try
            {
                return _miviNorClient.BaseServiceNoSessionClient.GetClientAppPrivateLabelSettings(_context.GetApplicationConfiguration().CurrentSettings,
                    clientAppPrivateLabel);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, Logger.DebugEnum.Always);
                return null;
            }
        }

        /// <summary>
        /// With either identity null nothing happens. A changed label refetches its settings; an
        /// unchanged one copies the settings across so the new identity is not left without them.
        /// </summary>
        private void ApplicationConfigurationClientPrivateLabelAppChangedEvent(object sender, IClientAppIdentity oldAppIdentity, IClientAppIdentity newAppIdentity)
        {
            if (oldAppIdentity == null || newAppIdentity == null)
                return;

            if (oldAppIdentity.PrivateLabel != newAppIdentity.PrivateLabel)
            {
                GetClientAppPrivateLabelSettings();
            }
            else
            {
                newAppIdentity.SetPrivateLabelSettings(oldAppIdentity.GetPrivateLabelSettings());
            }
        }

        /// <summary>
        /// Asks the server only once, for the loaded brands. Returns false after logging when the
        /// call fails, so a later call can try again.
        /// </summary>
        public bool GetClientBrandPluginSettings()
        {
            if (_brandPluginManager.IsBrandPluginSettingsInitialized)
            {
                return true;
            }
            try
            {
                var clientBrandPluginSettings = _miviNorClient.BaseServiceNoSessionClient.GetBrandSettings(_context.GetApplicationConfiguration().CurrentSettings,new List<Brand>(_brandPluginManager.LoadedBrands));
                _brandPluginManager.InitializeBrandPluginSettings(clientBrandPluginSettings);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, Logger.DebugEnum.Always);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passed as the loader delegate to each CreateAccountViewModel. It needs no session, only
        /// the application settings.
        /// </summary>
        private IUserProfileOptions GetUserProfileOptions()
        {
            return
                _miviNorClient.BaseServiceNoSessionClient.GetUserProfileOptions(
                    _context.GetApplicationSettings());
        }

        /// <summary>
        /// Does nothing when the manufacturer picker has never been opened.
        /// </summary>
        private void RefreshBrandLogos()
        {
            _catalogSearchListPageViewModel?.RefreshBrandLogos();
        }

        public void HideWaitCursor()
        {
            HideAuthenticatingWait();
        }
    }
}
