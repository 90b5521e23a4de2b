using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ExtensionMethods = MiviNor.Common.Core.ExtensionMethods;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Logging;
using MiviNor.Client.Services.Remote;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.ApiManagers;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Services.Proxy;
using MiviNor.API.Provider;
using MiviNor.Common.DrateDex;
using MiviNor.Data;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Branding;
using System.Security.Authentication;
using MiviNor.Common.DrateDex.Exceptions;
using System.Globalization;
using MiviNor.Client.Services.RemoteWrapper;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Config;
using UserInfo = MiviNor.Data.UserInfo;
using VersionInformation = MiviNor.Data.VersionInformation;

namespace MiviNor.API
{
    public class SessionHandler : ISessionHandler
    {
        /// <summary>
        /// The tool selection client
        /// </summary>
        readonly MiviNor.Client.Services.Proxy.IToolSelectionClient _toolSelectionClient;
        /// <summary>
        /// Exposes the tool selection client to derived classes; it is the same instance registered
        /// with the application objects provider.
        /// </summary>
        protected MiviNor.Client.Services.Proxy.IToolSelectionClient ToolSelectionClient => _toolSelectionClient;

        /// <summary>
        /// Returns the mivinor service client. Exposed for performance counter and other static communication needs.
        /// </summary>
        public readonly MiviNorClient MiviNorClient;

        /// <summary>
        /// The base client
        /// </summary>
        readonly IBaseServiceClientWrapper _baseClient;

        /// <summary>
        /// The e commerce client
        /// </summary>
        readonly IECommerceServiceClientWrapper _eCommerceClient;

        /// <summary>
        /// The job manager
        /// </summary>
        readonly MiviNor.Interface.ApiManagers.IJobManager _jobManager;

        /// <summary>
        /// The tool assembly manager
        /// </summary>
        readonly IToolAssemblyManager _toolAssemblyManager;

        /// <summary>
        /// User information that may be returned during a session creation, depending on the web service.
        /// </summary>
        readonly Dictionary<string, IUserInfo> _userInformationByTokenOpt;
        /// <summary>The ClientAppPrivateLabel associated with the current build of the client application.</summary>
        readonly ClientAppPrivateLabel _privateLabel;
        /// <summary>
        /// The object which can query for VersionInformation.
        /// </summary>
        public IVersionHandler VersionHandler { get; private set; }
        /// <summary>
        /// The analytics settings given by the login API.
        /// </summary>
        public IAnalyticsSettings AnalyticsSettings { get; private set; }
        /// <summary>Indicates if the subscription feature is enabled</summary>
        public bool IsSubscriptionFeatureEnabled { get; }
        /// <summary>
        /// Gets the query context to use in querying the cloud service 
        /// </summary>
        protected QueryContext QueryContext => this.CurrentSettings.CurrentQueryContext;
        protected IApplicationSettings CurrentSettings { get; set; }
        private IBrandPluginManager _brandPluginManager;

        public event UserAuthenticatedDelegate UserAuthenticateEvent;
        /// <summary>
        /// Resolved on every access from the global provider, so the static credential lookups
        /// always use the current session object.
        /// </summary>
        private static ISession Session => ApplicationObjectsProvider.Instance.Get<ISession>();

        public static ISessionHandler CreateSessionHandler(List<Uri> serverUris,
            IApplicationObjectsProvider applicationObjectsProvider, Action onSessionEndedOrExpired,
            bool testSession, int defaultRetryCount, int defaultSecondsBetweenRetries,
            DatabaseSourceOverride ruleDatabaseSourceOverride,
            IApplicationSettings currentSettings,
            ClientAppPrivateLabel appPrivateLabel,
            ApplicationType applicationType,
            IBrandPluginManager brandPluginManager)
        {
            var sessionHandler = new SessionHandler(serverUris, applicationObjectsProvider, onSessionEndedOrExpired,
                testSession, defaultRetryCount, defaultSecondsBetweenRetries, ruleDatabaseSourceOverride, currentSettings, appPrivateLabel,
                applicationType,
                brandPluginManager);
            return (ISessionHandler)sessionHandler;
        }

        #region Constructors

        /// <summary>
        /// Protected constructor to block 3rd parties from interfering with the deployment of their own sessions
        /// </summary>
        /// <param name="serverUris">the list of the servers to direct WFC service calls to. The client will cycle through
        /// the list incrementally, until it has reached the last entry, after which it will restart at the first uri.
        /// </param>
        /// <param name="applicationObjectsProvider">The application objects from which this session draws resources.</param>
        /// <param name="onSessionEndedOrExpired">The session callback, for when the web service session ends.</param>
        /// <param name="testSession">Indicates if this session handler is for testing (that is, does not involve user credentials)</param>
        /// <param name="defaultRetryCount">The default number of retries that a web service request should follow if
        /// a timeout is encountered.</param>
        /// <param name="defaultSecondsBetweenRetries">The default number of seconds to pause between an unsuccessful
        /// attempt at executing a web service request, and the next attempt.</param>
        /// <param name="ruleDatabaseSourceOverride">
        /// Provides a means of overriding the environment source of the selection rule database that is set by the
        /// host to which the client connects.
        /// </param>
        /// <param name="currentSettings">The current defaults and other information that plugins need to communicate with the web service and database</param>
        /// <param name="privateLabel">Specifies the type of client from which packages are being downloaded.</param>
        /// <param name="applicationType">The application client sending the login request from client - so for example "NC Programming", etc. 
        /// </param>
        /// <param name="brandPluginManager"> could be IBrandPluginManager to load catalog data according to brand. </param>
        protected SessionHandler(List<Uri> serverUris, IApplicationObjectsProvider applicationObjectsProvider,
            Action onSessionEndedOrExpired, bool testSession, int defaultRetryCount, int defaultSecondsBetweenRetries,
            DatabaseSourceOverride ruleDatabaseSourceOverride,
            IApplicationSettings currentSettings,
            ClientAppPrivateLabel privateLabel,
            ApplicationType applicationType,
            IBrandPluginManager brandPluginManager)
        {
            // The settings are assigned first because every client and manager below is built from
            // them.
            CurrentSettings = currentSettings;
            this._privateLabel = privateLabel;
            MiviNorClient =
                new MiviNorClient(currentSettings, serverUris, defaultRetryCount, defaultSecondsBetweenRetries);
            // The callback is attached before any web call, so even a session that expires during
            // BeginWebSession is reported.
            MiviNorClient.WebAccessor.OnSessionEndedOrExpired += onSessionEndedOrExpired;
            _baseClient = MiviNorClient.BaseServiceClient;
            _brandPluginManager = brandPluginManager;
            // The brand plugin manager must be initialised with the client before
            // ToolSelectionClient is built from it.
            brandPluginManager.InitializeClientInterface(MiviNorClient, currentSettings);
            _toolSelectionClient = new ToolSelectionClient(MiviNorClient, brandPluginManager, currentSettings);
            this.VersionHandler = new VersionHandler(MiviNorClient);
            // The client is registered globally so that other components resolve this same
            // instance.
            applicationObjectsProvider.Set<IToolSelectionClient>(_toolSelectionClient);
            _eCommerceClient = MiviNorClient.ECommerceServiceClient;
            _jobManager = JobManager.CreateJobManager(MiviNorClient.JobServiceClient,
                MiviNorClient.NcMachineServiceClient,
                _eCommerceClient, MiviNorClient.ToolLibraryServiceClient,
                MiviNorClient.IndustrySolutionServiceClient,
                currentSettings);
            _toolAssemblyManager = ToolAssemblyManager.CreateToolAssemblyManager(MiviNorClient.JobServiceClient,
                MiviNorClient.NcMachineServiceClient, MiviNorClient.ToolLibraryServiceClient,
                currentSettings);

            // A test session makes no web call, so the saved-user map stays null and subscriptions
            // stay disabled; CanOpenSessionWithSavedUser then returns false.
            if (!testSession)
            {
                var beginWebSessionResponse = _toolSelectionClient.BeginWebSession(ruleDatabaseSourceOverride,
                                            privateLabel, applicationType, currentSettings.CurrentLanguage);
                _userInformationByTokenOpt = beginWebSessionResponse.UserInformationByTokenOpt;
                this.IsSubscriptionFeatureEnabled = beginWebSessionResponse.EnableSubscriptions;
            }
        }

        /// <summary>
        /// Protected constructor to block 3rd parties from interfering with the deployment of their own sessions
        /// </summary>
        /// <param name="serverUris">the list of the servers to direct WFC service calls to. The client will cycle through
        /// the list incrementally, until it has reached the last entry, after which it will restart at the first uri.
        /// </param>
        /// <param name="brandPluginManager">for getting the contacted user</param>
        /// <param name="currentSettings">The current defaults and other information that plugins need to communicate with the web service and database</param>
        /// <param name="defaultRetryCountOpt">The default number of retries that a web service request should follow if
        /// a timeout is encountered.</param>
        protected SessionHandler(List<Uri> serverUris,
            IBrandPluginManager brandPluginManager,
            IApplicationSettings currentSettings,
            int? defaultRetryCountOpt)
        {
            CurrentSettings = currentSettings;
            // A null retry count means no retries, and the pause between retries is fixed at 10
            // seconds.
            MiviNorClient = new MiviNorClient(currentSettings, serverUris, defaultRetryCount: defaultRetryCountOpt ?? 0,
                defaultSecondsBetweenRetries: 10);
            brandPluginManager.InitializeClientInterface(MiviNorClient, currentSettings);
            _brandPluginManager = brandPluginManager;
            _toolSelectionClient = new ToolSelectionClient(MiviNorClient, brandPluginManager, currentSettings);

            _baseClient = MiviNorClient.BaseServiceClient;
            _eCommerceClient = MiviNorClient.ECommerceServiceClient;
            // This constructor creates no tool assembly manager, version handler or web session,
            // and registers nothing globally, so those members stay null.
            _jobManager = JobManager.CreateJobManager(MiviNorClient.JobServiceClient,
                    MiviNorClient.NcMachineServiceClient,
                    _eCommerceClient, MiviNorClient.ToolLibraryServiceClient,
                    MiviNorClient.IndustrySolutionServiceClient,
                    currentSettings);
        }

        #endregion

        #region ISessionManager members

        public ISessionInfo CreateSessionInfo(IAuthenticatedUser authenticatedUser = null)
        {
            IUserProfileOptions userProfileOptions;
            bool isImpersonated;
            string sessionToken;
            // The token and the impersonation flag are read under one lock, so they describe the
            // same session state even if another thread swaps the session between the two reads.
            lock (_toolSelectionClient.Session)
            {
                sessionToken = _toolSelectionClient.Session.SessionToken;
                isImpersonated = _toolSelectionClient.Session.ImpersonatedFrom != null;
            }
            // GetWebServiceVersion is called twice, once for each version field. If it goes to the
            // server, the two values may come from separate responses.
            return new SessionInfo(sessionToken, CreateUser(authenticatedUser, out userProfileOptions),
                                new VersionInformation(_toolSelectionClient.GetWebServiceVersion().ServerVersion,
                                                _toolSelectionClient.GetWebServiceVersion().ClientServerCompatibilityVersion),
                                userProfileOptions, isImpersonated, authenticatedUser?.SessionBrands, authenticatedUser?.IsGdprConsentRequired ?? false);
        }

        private User CreateUser(IAuthenticatedUser authenticatedUser, out IUserProfileOptions serializableUserProfileOptions)
        {
            var userInfoComplete = _baseClient.GetUserInfoComplete(CurrentSettings);
            // The server's view of the current user must match the user just authenticated; a
            // mismatch throws instead of building a User from another account's data.
            if (userInfoComplete.UserInfo.Id != authenticatedUser.UserInformation.Id)
            {
                throw new InvalidCredentialException("Error while creating User.  Unexpected UserId mismatch.");
            }
            var mcUserSubscriptionInfo = _baseClient.GetUserSubscriptionInfo();

            serializableUserProfileOptions = userInfoComplete.UserProfileOptions;
            UserInfo userInformation = new UserInfo(userInfoComplete.UserInfo, authenticatedUser.UserInformation.KeepMeSignedInOnThisMachine);
            // Preferences are normalised before CurrentUnits is set, so the settings never receive
            // UndefinedUnits.
            userInfoComplete.UserPreferences = UpdateDefaultUserPreferences(userInfoComplete.UserPreferences);
            CurrentSettings.CurrentUnits = userInfoComplete.UserPreferences.BaseUnit;
            var dataProvider = new DataProvider(
                new DataProviderClassFactory(_toolSelectionClient, MiviNorClient, CurrentSettings));
            var userPreferences = new UserPreferences(userInfoComplete.UserPreferences.BaseUnit,
                userInfoComplete.UserPreferences.FilterUnit,
                CurrentSettings.CurrentQueryContext.Brands, userInfoComplete.UserPreferences.RankingWeightOfMaterialRemovalRate,
                userInfoComplete.UserPreferences.RankingWeightOfListPrice,
                userInfoComplete.UserPreferences.PreferredExportJobSettingsId);
            IUserManager userManager = new UserManager(_toolSelectionClient, CurrentSettings);

            // The workgroup id is kept only when the workgroup exists and has at least one member.
            // A missing or empty workgroup yields null.
            var currentWorkgroupIdOpt = userInfoComplete.CurrentWorkgroup is { Members.Count: > 0 }
                ? userInfoComplete.CurrentWorkgroup.Id
                : (int?)null;

            var orderManager = OrderManager.CreateOrderManager(_eCommerceClient, CurrentSettings);

            var creatUser = new UserExt(userInformation, _jobManager, _toolAssemblyManager, dataProvider, userPreferences,
                                                userManager, orderManager, currentWorkgroupIdOpt,
                                                authenticatedUser.UserOperationResult, authenticatedUser.Privileges, mcUserSubscriptionInfo);
            creatUser.PartnerName = authenticatedUser.PartnerName;
            return (User)creatUser;
        }

        private IUser ConvertAuthenticatedUserToUser(IAuthenticatedUser authenticatedUser)
        {
            var userInformation = authenticatedUser?.UserInformation;
            if (userInformation == null)
            {
                return null;
            }

            // The trailing 0 and the many null arguments give a partial user, without managers or
            // preferences, that is used only for a new-account session.
            var userInfo = new UserInfo(userInformation.Id, userInformation.UserType, userInformation.UserName,
                userInformation.DisplayName,
                userInformation.FirstName, userInformation.LastName, userInformation.EmailAddress, userInformation.CompanyName,
                userInformation.JobTitle,
                userInformation.Industry, userInformation.PrimaryAddress, userInformation.OrganizationId, 0);

            IUserManager userManager = new UserManager(_toolSelectionClient, CurrentSettings);
            return new MiviNor.Data.User(userInfo, null, null, null, null, userManager, null, null,
                authenticatedUser.UserOperationResult, authenticatedUser.Privileges, null);
        }

        private IUserPreferences UpdateDefaultUserPreferences(IUserPreferences userPreferences)
        {
            // Only undefined units are replaced, and the server is updated only in that case, so
            // preferences that are already set cause no extra write.
            if (userPreferences.BaseUnit == Units.UndefinedUnits ||
                userPreferences.FilterUnit == Units.UndefinedUnits)
            {
                // The default comes from the machine's current region, not the user's account. A
                // metric region gives MetricUnits, any other region gives SAEUnits.
                var defaultUnit = RegionInfo.CurrentRegion.IsMetric ? Units.MetricUnits : Units.SAEUnits;
                userPreferences = new UserPreferences(
                    userPreferences.BaseUnit == Units.UndefinedUnits ? defaultUnit : userPreferences.BaseUnit,
                    userPreferences.FilterUnit == Units.UndefinedUnits ? defaultUnit : userPreferences.FilterUnit,
                    CurrentSettings.CurrentQueryContext.Brands,
                    userPreferences.RankingWeightOfMaterialRemovalRate, userPreferences.RankingWeightOfListPrice,
                    userPreferences.PreferredExportJobSettingsId);
                // The result of the update call is ignored; the normalised preferences are
                // returned even if the server write fails.
                _baseClient.UpdateUserPreferences(userPreferences, CurrentSettings);
            }
            return userPreferences;
        }

        /// <summary>
        /// Returns true if logging in as a guest user
        /// </summary>
        /// <param name="authenticatedUser"></param>
        private static bool IsGuestUser(IAuthenticatedUser authenticatedUser)
        {
            // A null user counts as a guest, and so do unregistered and undefined user types.
            // UserInformation is assumed non-null whenever the user itself is non-null.
            return authenticatedUser == null ||
                         authenticatedUser.UserInformation.UserType.IsUnregisteredKind() ||
                         authenticatedUser.UserInformation.UserType == UserType.UndefinedUserType;
        }

        /// <summary>
        /// Authenticates the user, and establishes the selection session.
        /// </summary>
        public virtual ISessionInfo AuthenticateAndEstablish(ICredentials credentials,
            IAuthenticatedUser user)
        {
            IAuthenticatedUser authenticatedUser = user;

            // Authentication runs only when credentials are supplied or no user was passed in; a
            // caller-supplied user with null credentials is used as given, with no server call.
            if (credentials != null || authenticatedUser == null)
            {
                // The call runs on a separate task that is then waited on synchronously, so the
                // calling thread still blocks and any fault comes back wrapped in an
                // AggregateException.
                var creationTask = new Task(() =>
                {
                    authenticatedUser = _baseClient.AuthenticateSession(_privateLabel,
                        _brandPluginManager.LoadedBrands.ToList(), _userInformationByTokenOpt, credentials);
                });
                creationTask.Start();
                try
                {
                    creationTask.Wait();
                }
                catch (AggregateException ae)
                {
                    // Only the first inner exception is ever looked at, because both branches
                    // throw: an AuthenticationException is rethrown as it is, and any other
                    // failure is replaced by an AuthenticationException whose message is the
                    // Failed result name.
                    foreach (var ex in ae.InnerExceptions)
                    {
                        if (ex is AuthenticationException)
                        {
                            // Rethrowing with "throw ex" resets the stack trace to this line, so
                            // the trace no longer shows where inside AuthenticateSession the
                            // failure began.
                            throw ex;
                        }
                        throw new AuthenticationException(UserOperationResult.Failed.ToString());
                    }
                }
            }

            // With no subscriber the event check, the veto and the token saving are all skipped,
            // and session creation always goes ahead.
            if (UserAuthenticateEvent != null)
            {
                var eventResult = UserAuthenticateEvent(authenticatedUser, credentials);
                // A subscriber returning false cancels the sign-in, and the caller receives null
                // instead of session information.
                if (!eventResult)
                {
                    return null;
                }

                //did the user request that they be remembered, or were they a first-time user
                if (authenticatedUser.UserOperationResult == UserOperationResult.FirstTimeLoginToken ||
                    authenticatedUser.SessionIsDegraded_NoValidSubscription)
                {
                    // The new token is saved only when the user ticked RememberMe. Because
                    // "credentials != null" is checked first, a saved-user login with no
                    // credentials never saves a token.
                    if (credentials != null && credentials.RememberMe)
                    {
                        // save the new user token
                        BaseServiceClientWrapper.SaveNewUserToken(authenticatedUser, _privateLabel);
                    }

                }
            }

            // CreateSessionInfo calls CreateUser, which dereferences authenticatedUser; a null
            // user reaching this point fails there even though CreateSessionInfo's parameter
            // defaults to null.
            return CreateSessionInfo(authenticatedUser);
        }

        public void ShutDown()
        {
            _toolSelectionClient.Session.EndSession();
        }

        /// <summary>
        /// Updates the user data
        /// </summary>
        public IUser UpdateUser(IUser user, IUserInfo userInfo)
        {
            var result = _baseClient.UpdateUser(userInfo);
            // The user object is refreshed only when the server accepts the update and the user is
            // a UserExt. Otherwise null is returned, even for a successful update on another IUser
            // type.
            if (result && (user is UserExt u))
            {
                userInfo = _baseClient.GetUserInformation();
                u.UpdateInfo(this, userInfo);
                // Cached jobs are cleared after an update so that they are not served alongside
                // the changed user details.
                user.ClearCachedJobs();
                return u;
            }

            return null;
        }

        /// <summary>
        /// Refreshes retrieves the Next and Last update information from the server
        /// </summary>
        /// <param name="user">The user whose information needs updating</param>
        public void GetUserInformation(IUser user)
        {
            var u = user as UserExt;
            var userInfo = _baseClient.GetUserInformation();
            // A user that is not a UserExt is skipped without an error, but the server call is
            // still made.
            u?.UpdateInfo(this, userInfo);
        }

        /// <summary>
        /// Validates the password and email address
        /// </summary>
        /// <param name="credentials">credentials used for authentication</param>
        public bool VerifyUserInfo(ICredentials credentials)
        {
            return _baseClient.VerifyUserInfo(credentials);
        }

        public ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo()
        {
            return _baseClient.GetUserSubscriptionInfo();
        }

        public void UpdateAnalyticsSettings()
        {
            AnalyticsSettings = _baseClient.GetAnalyticsSettings(_privateLabel.ToString());
        }

        public IUserPreferences UpdateUserPreferences(IUser user, IUserPreferences userPreferences)
        {
            var isResult = _baseClient.UpdateUserPreferences(userPreferences, CurrentSettings);

            // The returned preferences are re-read from the server rather than echoed back, so
            // they reflect what the server stored.
            if (isResult && user is UserExt u)
            {
                var updatedPreferences = _baseClient.GetUserPreferences();
                u.UpdatePreferences(this, updatedPreferences);
                return updatedPreferences;
            }
            return null;
        }

        public ISessionInfo CreateNewAccount(ICredentials credentials, out IAuthenticatedUser authenticatedUser)
        {
            authenticatedUser = _baseClient.CreateNewAccount(credentials);

            // A new account that only awaits email verification still counts as created and
            // returns session information; any other result gives null.
            if (authenticatedUser.UserOperationResult !=
                UserOperationResult.Success &&
                authenticatedUser.UserOperationResult != UserOperationResult.RequiresEmailVerification)
            {
                return null;
            }

            // This session uses the new user's token, not the tool selection client's current
            // session token.
            return new SessionInfo(authenticatedUser.NewUserToken,
                ConvertAuthenticatedUserToUser(authenticatedUser),
                new VersionInformation(_toolSelectionClient.GetWebServiceVersion().ServerVersion,
                    _toolSelectionClient.GetWebServiceVersion().ClientServerCompatibilityVersion),
                    null, false, null, authenticatedUser.IsGdprConsentRequired);
        }

        public bool CanOpenSessionWithSavedUser()
        {
            if (_userInformationByTokenOpt == null)
            {
                return false;
            }

            // The first saved login with KeepMeSignedInOnThisMachine wins. When none has it,
            // FirstOrDefault returns a default pair whose key is null, and the blank-key check
            // catches that.
            var firstWithKeepMeSignedInChecked = _userInformationByTokenOpt.FirstOrDefault(userInformationByToken => userInformationByToken.Value.KeepMeSignedInOnThisMachine);
            if (string.IsNullOrWhiteSpace(firstWithKeepMeSignedInChecked.Key))
            {
                return false;
            }
            var userType = firstWithKeepMeSignedInChecked.Value.UserType;
            // The Any() check always holds here, because a matching entry has already been found.
            return _userInformationByTokenOpt.Any() && userType!= UserType.UndefinedUserType && !userType.IsUnregisteredKind();
        }

        public void DeleteSavedUserInfo()
        {
            _baseClient.DeleteUserTokens();
        }

        #endregion

        #region LoginAndSessionService members

        /// <summary>
        /// Ends the session and signs out the current user
        /// </summary>
        public void SignOutCurrentUser()
        {
            // Saved tokens are deleted first, so a later failure while ending the session cannot
            // leave an automatic sign-in behind.
            DeleteSavedUserInfo();
            // An impersonated session is reverted before sign-out so that the sign-out applies to
            // the restored session.
            if (_toolSelectionClient.Session.ImpersonatedFrom is not null)
            {
                _toolSelectionClient.Session.RevertImpersonatedSession(false);
            }
            _toolSelectionClient.Session.SignOutUserAndEndSession();
        }

        public IUserOperation ResetUserPassword(string emailAddress)
        {
            return _baseClient.ResetUserPassword(CurrentSettings, emailAddress);
        }

        public IUserOperation ChangeUserPassword(string oldPassword, string newPassword)
        {
            return _baseClient.ChangeUserPassword(oldPassword, newPassword);
        }

        public void SynchronizePropertyCacheAccess(Action action)
        {
            MiviNorClient.SynchronizePropertyCacheAccess(action);
        }

        #endregion

        #region eCommerce

        /// <summary>
        /// This overload returns null, rather than throwing, when the order has no purchasing
        /// account or when nothing matches.
        /// </summary>
        public static ISecuredCredentialsBase RetrieveCurrentCredentials(List<Brand> brands, IOrder order)
        {
            var purchasingAccountInfo = order.Info.PurchasingAccountInfoExt;
            if (purchasingAccountInfo == null)
            {
                return null;
            }
            // A cached credential matches on account Id and Type. When the account is restricted
            // to brands, the sorted brand list must equal the requested brands exactly, so a
            // subset or superset does not match; for example, {A,B} matches only {B,A}.
            return Session.PurchasingAccountCachedCredentials
                .FirstOrDefault(x => x.Key.Id == purchasingAccountInfo.Id && x.Key.Type == purchasingAccountInfo.Type &&
                                     (purchasingAccountInfo.RestrictedToBrands == null ||
                                     Enumerable.SequenceEqual(purchasingAccountInfo.RestrictedToBrands.OrderBy(r => r),
                                     brands.OrderBy(b => b)))).Value;
        }

        /// <summary>
        /// Unlike the order overload, this one throws InvalidCredentialException when the account
        /// is missing or no cached credential matches.
        /// </summary>
        public static ISecuredCredentialsBase RetrieveCurrentCredentials(List<Brand> brands,
            IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            if (purchasingAccountInfo == null)
            {
                throw new InvalidCredentialException("Credentials not found for the requested Publisher, please login first!");
            }

            var kvp = Session.PurchasingAccountCachedCredentials.FirstOrDefault(x =>
                x.Key.Id == purchasingAccountInfo.Id && x.Key.Type == purchasingAccountInfo.Type
                && (purchasingAccountInfo.RestrictedToBrands == null ||
                    purchasingAccountInfo.RestrictedToBrands.OrderBy(r => r).SequenceEqual(brands.OrderBy(b => b))));
            if (kvp.Value == null)
            {
                throw new InvalidCredentialException(
                    "Credentials not found for the requested Publisher, please login first!");
            }
            return kvp.Value;
        }

        /// <summary>
        /// Authenticate with an existing account by username and password, or with a new account w/o username and password.
        /// </summary>
        /// <param name="credentials">Empty If new account.</param>
        /// <param name="brands">Brands associated with user working session</param>
        /// <param name="purchasingAccountInfo">The account to authenticate: to create a new one set account Id to 0.</param>
        /// <returns>Authenticated account - with Credentials attached to it.</returns>
        public ILoginResultInfo<IPurchasingAccountInfoExt> AuthenticatePurchasingAccount(ICredentialsBase credentials, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            try
            {
                var result = _eCommerceClient.AuthenticatePurchasingAccount(brands, credentials,
                    CurrentSettings, purchasingAccountInfo);
                return new LoginResultInfo<IPurchasingAccountInfoExt>(result);
            }
            catch (MiviNorECommerceException ex)
            {
                // E-commerce exceptions are rewrapped as ClientWebServiceException with the
                // original exception kept as the inner exception.
                throw new ClientWebServiceException(ex.Message, ex, null);
            }
        }

        /// <summary>
        /// Carries out a request to change user email address
        /// </summary>
        /// <param name="newEmailAddr">New email address to be changed to</param>
        /// <param name="password">The current password</param>
        /// <returns>whether the request is accepted by the web server</returns>
        public IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password)
        {
            return _baseClient.ChangeUserEmailAddress(newEmailAddr, password, CurrentSettings.CurrentLanguage);
        }

        /// <summary>
        /// Impersonates a user's identity. This will effectively close the session with the current user and then create a new session using the impersonated user.
        /// </summary>
        /// <param name="impersonatedUserEmailAddress">The user's email address</param>
        /// <param name="requesterPassword">The requester's password. This can identify the requestor, such as if it's the superuser.</param>
        /// <param name="clientAvailableBrands">The requester's available brands.</param>
        /// <returns>the user being impersonated</returns>
        public IImpersonatedUser ImpersonateUser(string impersonatedUserEmailAddress, string requesterPassword, List<Brand> clientAvailableBrands)
        {
            // Impersonation replaces the current session, and RevertImpersonatedSession restores
            // the original one.
            return ToolSelectionClient.MiviNorClient.Session.BeginImpersonatedSession(impersonatedUserEmailAddress, requesterPassword, clientAvailableBrands);
        }

        /// <summary>
        /// Removes the impersonated session
        /// </summary>
        public void RevertImpersonatedSession()
        {
            ToolSelectionClient.MiviNorClient.Session.RevertImpersonatedSession(false);
        }

        /// <summary>
        /// Create a subscription to a product using the given pricingId
        /// </summary>
        public IClientMcOrganizationProductInfo CreateSubscription(int productPricingId)
        {
            return ToolSelectionClient.MiviNorClient.BaseServiceClient.CreateSubscription(productPricingId);
        }

        public int UploadCurrentUserImage(string localAbsolutePathName)
        {
            return _baseClient.UploadCurrentUserImage(localAbsolutePathName, CurrentSettings);
        }
        #endregion
    }
}
