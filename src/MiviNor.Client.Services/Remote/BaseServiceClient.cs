namespace MiviNor.Client.Services.Remote
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.ServiceModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    using MiviNor.Interface;

    using MiviNor.Common.Core;
    using MiviNor.Common.Core.Exceptions;
    using DataContracts;
    using MiviNor.DataContracts.User;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.McSubscription;
    using MiviNor.DataContractsInterface.User;
    using MiviNor.Enumerations.Config;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Doc;
    using MiviNor.Enumerations.User;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.DrateDex;
    using MiviNor.Common.DrateDex.Exceptions;

    /// <summary>
    /// concrete fat client services implementation of IBaseService service interface
    /// </summary>
    public class BaseServiceClient : ServiceClient, IBaseServiceClient
    {
        #region Constants

        /// <summary>
        /// Timeout in milliseconds (16 * 1000 = 16 seconds), passed to the session, sign-in,
        /// version, user and status calls.
        /// </summary>
        private const int InitializationWebServiceApiTimeout = 16 * 1000;

        #endregion  // Constants
        #region static declarations

        /// <summary>
        /// Id of the last entry sent by OnLogMessage. It is static, so the duplicate check spans
        /// every instance of this client. Starting at -1 means the first entry is sent unless its
        /// id is also -1.
        /// </summary>
        private static int __lastClientLogIdLoggedToServer = -1;

        private static readonly Regex __slashThreeOrFourDigitVersionSlashRegEx = new Regex(
            @"/(\d+\.){2,3}(\d+)/"
            , RegexOptions.Compiled
            );

        #endregion // static declarations
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseServiceClient"/> class.
        /// </summary>
        /// <param name="miviNorClient">The mc client.</param>
        public BaseServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/Base.svc")
        {
        }

        /// <summary>
        /// Method to send a string value to the server, and have it simply sent back
        /// </summary>
        /// <param name="valueToEcho">String value to send to the server.</param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns the string sent to the server.</returns>
        public String Echo(
            string valueToEcho
            , OnResult<String>
            cb = null
            )
        {
            var uriArgs =
                new QueryStringBuilder().AddEchoValue(valueToEcho);

            return WebAccessor.Get<String>(
                ServiceName
                , "Echo"
                , uriArgs.ToString()
                , cb
                );
        }

        /// <summary>
        /// Method to log a message to the server
        /// </summary>
        /// <param name="logId">Id of local message to log, used to prevent duplicate log on server</param>
        /// <param name="type"><see cref=" LogMessageType"/></param>
        /// <param name="level">See <see cref="ErrorInformation.LogLevel"/> utilized to determine of message should be logged</param>
        /// <param name="context">Log Context</param>
        /// <param name="subContext">Log Sub Context</param>
        /// <param name="userContext">Log User Context</param>
        /// <param name="msg">Message or exception message</param>
        /// <param name="result">Log Result</param>
        /// <param name="className">ClassName where log occurred</param>
        /// <param name="methodName">MethodName where log occurred</param>
        /// <param name="clientTraceIdOpt">Sequential ordering Id set by client</param>
        /// <param name="ex">Message exception</param>
        /// <param name="alsoLogToServer">Flag to suppress logging to the server even if logId indicates - Not to Log to Server - Used for client side testing</param>
        public void OnLogMessage(
            int logId,
            LogMessageType type,
            int level,
            string context,
            string subContext,
            string userContext,
            string msg,
            string result,
            string className,
            string methodName,
            int? clientTraceIdOpt,
            Exception ex,
            bool alsoLogToServer
            )
        {
            // When the flag is false, the method does nothing: local handling of the entry is left
            // to the caller.
            if (alsoLogToServer)
            {
                // The session object is the lock, so the in-progress check cannot interleave with
                // other code that locks the same session.
                lock (_miviNorClient.Session)
                {
                    // When a sessioned client exists but its session is not in progress, nothing
                    // can be posted to the server, so the entry is dropped rather than queued.
                    if (!_miviNorClient.Session.IsInProgress && MiviNorClient.SessionedInstanceExists)
                        return;
                }

                // An exception that already carries a server fault came from the server, so it is
                // not reported back to it.
                if (( ex != null )
                    && (new MiviNor.Common.DrateDex.Exceptions.ClientWebServiceExceptionParser(ex).FirstMiviNorServerFault != null))
                    return;

                // Interlocked.Exchange stores the new id and returns the old one atomically, so an
                // id equal to the last one sent is dropped. Only consecutive repeats are caught:
                // logging ids 5, 6, 5 sends all three.
                if (Interlocked.Exchange(ref __lastClientLogIdLoggedToServer, logId) == logId)
                    return;

                LogMessageToServer(type, level, context, subContext, userContext, msg, result, className, methodName, clientTraceIdOpt, ex);
            }
        }

        /// <summary>
        /// Method to log a message to the server
        /// </summary>
        /// <param name="type"><see cref=" LogMessageType"/></param>
        /// <param name="level">See <see cref="ErrorInformation.LogLevel"/> utilized to determine of message should be logged</param>
        /// <param name="context">Log Context</param>
        /// <param name="subContext">Log Sub Context</param>
        /// <param name="userContext">Log User Context</param>
        /// <param name="msg">Message or exception message</param>
        /// <param name="result">Log Result</param>
        /// <param name="className">ClassName where log occurred</param>
        /// <param name="methodName">MethodName where log occurred</param>
        /// <param name="clientTraceIdOpt">Sequential ordering Id set by client</param>
        /// <param name="ex">Message exception</param>
        public void LogMessageToServer(
            LogMessageType type,
            int level,
            string context,
            string subContext,
            string userContext,
            string msg,
            string result,
            string className,
            string methodName,
            int? clientTraceIdOpt,
            Exception ex
            )
        {
            var sb = new System.Text.StringBuilder();
            // Each argument is written with AppendLine, so the posted body carries a line break
            // after every "&name=value" pair. Only the type value is wrapped in single quotes.
            sb.AppendLine("?" + ArgumentNames.Type + "='" + type.ToString() + "'");
            sb.AppendLine("&" + ArgumentNames.Level + "=" + level.ToString());
            // Assume appName is a string appName like appname.whatever, and that the Assembly 
            // is appended with stuff we don't have any use for. The end result is the part of the 
            // assembly name we want is bounded by the 1st char and the " Version=" string. 
            //
            string sAssemblyName = ReflectionHelper.Assembly(GetType()).FullName;
            var indexOfAssemblyMetadata = sAssemblyName.IndexOf(" Culture=", StringComparison.Ordinal) - 1;
            var sAppName = sAssemblyName.Substring(
                0,
                indexOfAssemblyMetadata
                ).Replace(
                ", Version=", " "
                );

            sb.AppendLine("&" + ArgumentNames.AppName + "=" + MiviNorClient.UriValue(sAppName));

            if (context != null)
            {
                sb.AppendLine("&" + ArgumentNames.Context + "=" + MiviNorClient.UriValue(context));
            }

            if (subContext != null)
            {
                sb.AppendLine("&" + ArgumentNames.SubContext + "=" + MiviNorClient.UriValue(subContext));
            }

            if (userContext != null)
            {
                sb.AppendLine("&" + ArgumentNames.UserContext + "=" + MiviNorClient.UriValue(userContext));
            }

            if (result != null)
            {
                sb.AppendLine("&" + ArgumentNames.Result + "=" + MiviNorClient.UriValue(result));
            }

            if (clientTraceIdOpt.HasValue)
            {
                sb.AppendLine("&" + ArgumentNames.ClientTraceId + "=" + clientTraceIdOpt.Value.ToString());
            }
            if (ex != null)
            {
                // The exception message, and the inner exception's message and stack trace, are
                // appended to msg. A null msg with an exception still produces a message argument.
                msg = (msg != null ? msg + "  " : "") + ex.Message;
                var innerEx = ex.InnerException;
                if (innerEx != null)
                    msg = msg + " InnerEx: " + innerEx.Message
                            + "\nInnerStackTrace:" + innerEx.StackTrace;
            }
            if (msg != null)
            {
                sb.AppendLine("&" + ArgumentNames.Message + "=" + MiviNorClient.UriValue(msg));
            }

            // The stack trace goes in its own argument, and the inner exception is repeated here,
            // so inner details appear in both the message and the stack trace.
            if( ex != null )
            {
                string sInnerEx = "";
                if( ex.InnerException != null )
                {
                    var innerEx = ex.InnerException;
                    sInnerEx = "\nInnerEx: " + innerEx.Message
                                + "\nInnerStackTrace:" + innerEx.StackTrace;
                }
                sb.AppendLine("&" + ArgumentNames.StackTrace + "=" + MiviNorClient.UriValue(ex.StackTrace + sInnerEx));
            }

            if (className != null)
            {
                sb.AppendLine("&" + ArgumentNames.ClassName + "=" + MiviNorClient.UriValue(className));
            }

            if (methodName != null)
            {
                sb.AppendLine("&" + ArgumentNames.MethodName + "=" + MiviNorClient.UriValue(methodName));
            }
            // The creation time is sent as milliseconds since 1970, taken when the body is built,
            // not when the entry was first raised.
            sb.AppendLine("&" + ArgumentNames.CreatedUtc + "=" + CommonUtil.GetMillisSince1970().ToString());

            var iGenericResponse =
                WebAccessor.Post<IGenericResponse>(
                    ServiceName, 
                    "Log", 
                    null, 
                    sb.ToString());

            // A null response is accepted silently. Only a response whose status is not "Success"
            // raises an error.
            if( iGenericResponse != null && iGenericResponse.Status != "Success")
                throw new ClientException(
                    "Error: LogOnServer() response: \n" + iGenericResponse.ToString("\t"),
                    null);
        }

        /// <summary>
        /// Web service method to begin a web session, obtain anonymous user
        /// </summary>
        /// <param name="beginWebSessionContract">ApplicationInfo <see cref="BeginWebSession"/></param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns <see cref="BeginWebSessionResponse"/></returns>
        public MiviNor.DataContracts.BeginWebSessionResponse BeginWebSession(
            BeginWebSession beginWebSessionContract, 
            OnResult<BeginWebSessionResponse> cb = null
            )
        {
            // Session start uses the 16-second timeout rather than the default used by most other
            // calls.
            return WebAccessor.Post<BeginWebSession, BeginWebSessionResponse>(
                ServiceName,
                "BeginWebSession",
                null,
                beginWebSessionContract,
                cb,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary>
        /// Web service method to end a web session, remove the anonymous user
        /// </summary>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="bool"/> value</returns>
        public bool EndSession(
            OnResult<bool> cb = null
            )
        {
            return WebAccessor.Get<bool>(
                ServiceName,
                "EndSession",
                null,
                cb
                );
        }


        /// <summary>
        /// Web service method to sign out the authenticated user and end the web session
        /// </summary>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="bool"/> value</returns>
        public bool SignOutUserAndEndSession(
            OnResult<bool> cb = null
            )
        {
            return WebAccessor.Get<bool>(
                ServiceName,
                "SignOutUserAndEndSession",
                null,
                cb
                );
        }


        /// <summary>
        /// Web service method to create a new user
        /// </summary>
        /// <param name="createUserContract">New users password, email address and other identifying information <see cref="CreateUser"/></param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IAuthenticatedUser"/> interface</returns>
        public IAuthenticatedUser CreateUser(
            CreateUser createUserContract, 
            OnResult<IAuthenticatedUser> 
            cb = null
            )
        {
            return WebAccessor.Post<CreateUser, IAuthenticatedUser>(
                ServiceName, 
                "CreateUser", 
                null,
                createUserContract,
                cb
                );
        }

        /// <summary>
        /// Web service method to verify user info provided for account creation
        /// </summary>
        /// <param name="userInfo">UserInformation containing email, and optional password <see cref="IUserInfo"/></param>
        /// <param name="applicationSettings"><see cref="IApplicationSettings"/> </param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns bool indicating if all info is verified</returns>
        public bool VerifyUserInfo(
            IUserInfo userInfo,
            IApplicationSettings applicationSettings,
            OnResult<bool> 
            cb = null
            )
        {
            // The query context is copied from the application settings into the contract, so
            // applicationSettings must not be null.
            VerifyUserInfo verifyUserInfo = new VerifyUserInfo
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                UserInformation = userInfo
            };
            
            return WebAccessor.Post<VerifyUserInfo, bool>(
                ServiceName,
                "VerifyUserInfo",
                null,
                verifyUserInfo,
                cb
                );
        }

        /// <summary>
        /// Web service method to authenticate a user
        /// </summary>
        /// <param name="authenticateUserContract">AuthenticateUser containing email address and password.
        /// Optionally containing contacts and/or browseContractsHistory</param> <see cref="AuthenticateUser"/>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IAuthenticatedUser"/> container with <see cref="IUserInfo"/> container for user info</returns>
        public IAuthenticatedUser AuthenticateUser(
            AuthenticateUser authenticateUserContract, 
            OnResult<IAuthenticatedUser> 
            cb = null
            )
        {
            return
                WebAccessor.Post<AuthenticateUser, IAuthenticatedUser>(
                ServiceName,
                "AuthenticateUser",
                null,
                authenticateUserContract,
                cb,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary> Remote (via WebService) client call to get server version </summary>
        /// <param name="cb"></param>
        /// <returns></returns>
        public IVersionInformation GetVersion(OnResult<IVersionInformation> cb = null)
        {
            return 
                WebAccessor.Get<IVersionInformation>(
                ServiceName,
                "Version",
                null,
                cb,
                null,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary>
        /// Gets the web service session's McUser as a <see cref="MiviNorUser"/>
        /// </summary>
        /// <returns>Return the web service session's McUser as a <see cref="MiviNorUser"/></returns>
        public IMiviNorUser GetMiviNorUser(OnResult<IMiviNorUser> cb = null)
        {
            return
                WebAccessor.Get<IMiviNorUser>(
                ServiceName,
                "MiviNorUser",
                null,
                cb,
                null,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary>
        /// Gets the web service session's IServerStatus
        /// </summary>
        /// <returns>Return the web service session's <see cref="IServerStatus"/></returns>
        public ServerStatus GetServerStatus(OnResult<ServerStatus> cb = null)
        {
            return
                WebAccessor.Get<ServerStatus>(
                ServiceName,
                 "ServerStatus",
                 null,
                cb,
                null,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary>
        /// Web service method to get server advice on whether the client should upgrade the client
        /// </summary>
        /// <param name="clientAppPrivateLabel">Client Application Private label<see cref="ClientAppPrivateLabel"/></param>
        /// <param name="releaseType">ReleaseType of client application <see cref="ReleaseType"/></param>
        /// <param name="overrideBuildVersionOpt">Optional override build version of client for test purposes</param>
        /// <param name="callBack">async callback method.</param>
        /// <returns>Returns an <see cref="IClientVersionUpgradeAdviceV1"/> interface</returns>
        public IClientVersionUpgradeAdviceV1 GetClientVersionUpgradeAdviceV1(
            ClientAppPrivateLabel clientAppPrivateLabel,
            ReleaseType releaseType = ReleaseType.Production,
            string overrideBuildVersionOpt = null,
            OnResult<IClientVersionUpgradeAdviceV1> callBack = null
            )
        {
            // When no override is given, the build version sent is the fixed value in this line.
            var uriArgs =
                new QueryStringBuilder().AddClientAppPrivateLabel(clientAppPrivateLabel)
                    .AddCurrentClientBuildVersion(overrideBuildVersionOpt ?? "3.5.1.465")
                        .Add(releaseType);

            // If our ServiceName api version references the actual tail build number, then
            // we have a chance to substitute "Latest" in lieu of the hard coded value and
            // call it a second time using the "Latest" name, if the api does not exist for
            // the present tail build number - then the client should upgrade!

            var latestServiceName = AdjustServiceNameToLatestElseNull(ServiceName);

            // Synchronous path: when the versioned service name fails for any reason, the call is
            // retried once against the "Latest" name. If no "Latest" name can be formed, the
            // original exception is rethrown.
            if( callBack == null )
            {
                try
                {
                    // The final 0 is passed as the timeout argument, unlike the 16-second value
                    // used by the initialization calls.
                    return WebAccessor.Get<IClientVersionUpgradeAdviceV1>(
                    ServiceName,
                    "GetClientVersionUpgradeAdviceV1",
                    uriArgs.ToString(),
                    null,
                    null,
                    null,
                    0
                    );
                }
                catch( Exception )
                {
                    if (string.IsNullOrEmpty(latestServiceName))
                        throw;

                    return WebAccessor.Get<IClientVersionUpgradeAdviceV1>(
                        latestServiceName,
                        "GetClientVersionUpgradeAdviceV1",
                        uriArgs.ToString(),
                        null,
                        null,
                        null,
                        0
                        );
                }
            }


            // Asynchronous path: a success, or a failure with no "Latest" name, goes straight to
            // the caller's callback. Any other failure triggers one retry whose result goes to the
            // same callback. The value returned here comes from the first request only.
            return WebAccessor.Get<IClientVersionUpgradeAdviceV1>(
                ServiceName,
                "GetClientVersionUpgradeAdviceV1",
                uriArgs.ToString(),
                (r, ex) =>
                {
                    if (ex == null || String.IsNullOrEmpty(latestServiceName))
                    {
                        callBack(r, ex);
                        return;
                    }

                    WebAccessor.Get(latestServiceName,
                        "GetClientVersionUpgradeAdviceV1",
                        uriArgs.ToString(),
                        callBack);
                });
        }
        /// <summary>
        /// Web service method to reset user password - send them an email with a password reset link to the email address associated with their MC account
        /// </summary>
        /// <param name="emailAddress">EmailAddress associated with the user account to reset</param>
        /// <param name="applicationSettings"><see cref="IApplicationSettings"/></param>
        /// <param name="callBack">async callback method.</param>
        /// <returns>Returns an <see cref="IUserOperation"/> interface indicating status of request to reset user password</returns>
        public IUserOperation ResetUserPassword(
            string emailAddress,
            IApplicationSettings applicationSettings,
            OnResult<IUserOperation> callBack = null
            )
        {
            var uriArgs =
                new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddEmailAddress(emailAddress);

            return WebAccessor.Get<IUserOperation>(
                ServiceName,
                "ResetUserPassword",
                uriArgs.ToString(),
                callBack
                );
        }

        /// <summary>
        /// Web service method to change current user password
        /// </summary>
        /// <param name="passwordChange">PasswordChange data contract containing current password and new password</param>
        /// <param name="cb">async callback method.</param> <see cref="PasswordChange "/>
        /// <returns>Returns an <see cref="IUserOperation"/> interface indicating status of request to change user password</returns>
        public IUserOperation ChangeUserPassword(PasswordChange passwordChange, OnResult<IUserOperation> cb = null)
        {
            return WebAccessor.Post<PasswordChange, IUserOperation>(
                ServiceName,
                "ChangeUserPassword",
                null,
                passwordChange,
                cb
                );
        }

        /// <summary>
        /// Web service method to update user information, current user, passed value must have all required fields already set with any change.
        /// </summary>
        /// <param name="user">User password, email address, names,</param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="bool"/> value</returns> <see cref="IUserInfo"/>
        public bool UpdateUserInformation(IUserInfo user, OnResult<bool> cb = null)
        {
            // The properties are copied into a concrete UserInfo, so the posted body is this data
            // contract type whatever type the caller passed.
            var userInfo = user.CopyPropertiesTo(new UserInfo());

            return WebAccessor.Post<UserInfo, bool>(
                ServiceName,
                "UpdateUserInfo",
                null,
                userInfo,
                cb
                );
        }

        /// <summary>
        /// Web service method to update user preferences
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="userPreferences">UserPreferences</param>
        /// <param name="onResult">async callback method.</param>
        /// <returns>Returns an <see cref="bool"/> value</returns>
        public bool UpdateUserPreferences(
            IApplicationSettings applicationSettings,
            IUserPreferences userPreferences,
            OnResult<bool> onResult = null
            )
        {
            // Only preferences with a set value are sent: units other than Unknown, and numbers
            // that are zero or more. A negative number means the preference is left unchanged.
            var prefDictionary = new Dictionary<PreferenceType, string>();

            if (userPreferences.FilterUnit != Units.Unknown)
                prefDictionary.Add(PreferenceType.FilterUnitPreference, userPreferences.FilterUnit.ToString());
            
            if (userPreferences.BaseUnit != Units.Unknown)
                prefDictionary.Add(PreferenceType.BaseUnitPreference, userPreferences.BaseUnit.ToString());

            // Doubles are written with the invariant culture, so 0.5 is sent as "0.5" even where
            // the local culture uses a comma.
            if (userPreferences.RankingWeightOfMaterialRemovalRate >= 0)
                prefDictionary.Add(PreferenceType.RankingWeightOfMaterialRemovalRate, CommonUtil.NumericValueToString(typeof(double), userPreferences.RankingWeightOfMaterialRemovalRate, System.Globalization.CultureInfo.InvariantCulture));

            if (userPreferences.RankingWeightOfListPrice >= 0)
                prefDictionary.Add(PreferenceType.RankingWeightOfListPrice, CommonUtil.NumericValueToString(typeof(double), userPreferences.RankingWeightOfListPrice, System.Globalization.CultureInfo.InvariantCulture));

            if (userPreferences.PreferredExportJobSettingsId >= 0)
                prefDictionary.Add(PreferenceType.PreferredExportJobSettingsId, userPreferences.PreferredExportJobSettingsId.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // When nothing is set, no request is made and false is returned, and the callback is
            // never invoked.
            if (!prefDictionary.Any())
                return false;

            var user = new UpdateUserPreferences(new QueryContextFields(applicationSettings.CurrentQueryContext), prefDictionary);

            return WebAccessor.Post<UpdateUserPreferences, bool>(
                ServiceName,
                "UpdateUserPreferences",
                null,
                user,
                onResult
                );
        }

        /// <summary>
        /// Web service method to get current user information
        /// </summary>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IUserInfo"/> container for user info</returns>
        public IUserInfo GetUserInformation(
            OnResult<IUserInfo> cb = null
            )
        {
            var uriArgs =
                new QueryStringBuilder();

            return WebAccessor.Get<IUserInfo>(
                ServiceName,
                "GetUserInformation",
                uriArgs.ToString(),
                cb
                );
        }

        /// <summary>
        /// Web service method to get current user McSubscriptionInfo
        /// </summary>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="ZalveRoUserSubscriptionInfo"/> container for user's McSubscription info</returns>
        public ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo(
            OnResult<ZalveRoUserSubscriptionInfo> cb = null
            )
        {
            var uriArgs =
                new QueryStringBuilder();
            // Any failure is turned into a null result, so callers must treat null as "no
            // subscription info" and not as an error.
            try
            {
                return WebAccessor.Get<ZalveRoUserSubscriptionInfo>(
                ServiceName,
                "GetUserSubscriptionInfo",
                uriArgs.ToString(),
                cb
                );
            } catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Web service method to create a subscription product for a user
        /// </summary>
        /// <param name="productPricingId">SubscriptionPricingId for related system <see cref="ZalveRoSubscriptionPricingInfo"/></param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IClientMcOrganizationProductInfo"/> container for the created product</returns>
        public IClientMcOrganizationProductInfo CreateSubscription(
            int productPricingId,
            OnResult<IClientMcOrganizationProductInfo> cb = null
            )
        {
            var uriArgs =
                new QueryStringBuilder();

            uriArgs.AddProductPricingId(productPricingId);

            return WebAccessor.Get<IClientMcOrganizationProductInfo>(
                ServiceName,
                "CreateSubscriptionProduct",
                uriArgs.ToString(),
                cb
                );
        }

        /// <summary>
        /// Web service method to get email address and obtain remaining user info
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IUserInfoComplete"/> container for user info</returns>
        public IUserInfoComplete GetUserInfoComplete(
            IApplicationSettings applicationSettings,
            OnResult<IUserInfoComplete> cb = null
            )
        {
            var uriArgs = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

            return WebAccessor.Get<IUserInfoComplete>(
                ServiceName,
                "GetUserInfoComplete",
                uriArgs.ToString(),
                cb,
                null,
                InitializationWebServiceApiTimeout
                );
        }

        /// <summary>
        /// Web service method to get current user preferences
        /// </summary>
        /// <param name="cb">async callback method.</param>
        /// <returns>Returns an <see cref="IUserPreferences"/> interface</returns>
        public IUserPreferences GetUserPreferences(
            OnResult<IUserPreferences> cb = null
            )
        {
            var uriArgs =
                new QueryStringBuilder();

            return WebAccessor.Get<IUserPreferences>(
                ServiceName,
                "GetUserPreferences",
                uriArgs.ToString(),
                cb
                );
        }

        /// <summary>
        /// Web service method to test error
        /// </summary>
        /// <returns><c>true</c> if the expected server error occurred, <c>false</c> otherwise.
        /// </returns>
        public bool ThrowErrorSelfTest(
            OnResult<IGenericResponse> onResult = null)
        {
            // The test expects ThrowErrorTest to fail. Reaching the next line means no error came
            // back, so the test has failed.
            try
            {
                ThrowErrorTest(typeof(ArgumentNullException), true, onResult);
                return false;
            }
            catch (FaultException<IMiviNorFault> mcFaultEx)
            {
                var fault = mcFaultEx.Detail;
                var faultEx = "Uri: " + fault.Uri + "\nUserMessage: " + fault.EndUserMessage;
            }
            catch (FaultException faultEx)
            {
                return false;
            }
            catch (WebException webEx)
            {
                var webExStatus = webEx.Status;
            }
            catch (Exception)
            {
                // Do nothing, sort of fire and forget
                // but we are expecting some server fault thrown here so it is a successful test
            }

            return true;
        }

        /// <summary>
        /// Web service method to test error
        /// </summary>
        public void ThrowErrorTest(Type exceptionType, bool layeredFlag, OnResult<IGenericResponse> onResult = null)
        {
            try
            {
                var uriArgs =
                    new QueryStringBuilder().AddLayeredFlag(layeredFlag).AddExceptionType(exceptionType);

                WebAccessor.Get<IGenericResponse>(
                    ServiceName,
                    "ThrowErrorTest",
                    uriArgs.ToString(),
                    onResult);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown in wrapped form, so callers catching a specific
                // FaultException type depend on what WrapException returns.
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Web service method to test session expiration exception
        /// </summary>
        public void ThrowSessionExpirationException(OnResult<string> onResult = null)
        {
            var uriArgs =
                new QueryStringBuilder();

            WebAccessor.Get<string>(
                ServiceName,
                "ThrowSessionExpirationException",
                uriArgs.ToString(),
                onResult);
        }

        /// <summary>
        /// Web service method to send user invitation = email to users
        /// </summary>
        public void SendUserInvite(
            IApplicationSettings applicationSettings,
            IInviteUserRequest request,
            OnResult<IGenericResponse> onResult = null)
        {
            // The recipient list is copied with ToList, so later changes to the caller's
            // collection do not reach the contract.
            var contract = new MiviNor.DataContracts.InviteUsersRequest(
                new QueryContextFields(applicationSettings.CurrentQueryContext),
                request.EmailRecipientList.ToList(), 
                request.EmailMessage, 
                request.PrivateLabel);

            WebAccessor.Post<MiviNor.DataContracts.InviteUsersRequest, IGenericResponse>(
                ServiceName,
                "SendUserInvite",
                null,
                contract,
                onResult);


        }

        /// <summary>
        /// Web service method to get analytics URL
        /// </summary>
        /// <param name="clientAppPrivateLabel">Client application private label</param>
        /// <param name="onResult">async callback</param>
        /// <returns></returns>
        public IAnalyticsSettings GetAnalyticsSettings(string clientAppPrivateLabel, OnResult<IAnalyticsSettings> onResult = null)
       {
            var uriArgs = new QueryStringBuilder();
            uriArgs.Add("clientAppPrivateLabel", clientAppPrivateLabel);
            return WebAccessor.Get<IAnalyticsSettings>(
                ServiceName,
                "GetAnalyticsSettings",
                uriArgs.ToString(),
                onResult);
        }

        #region private helpers

        /// <summary>
        /// Adjusts the service name for versioning from a timestamp containing the real build version 
        /// to a Latest alias. If the supplied service name does not have the default 3 or 4 digit version
        /// hard coded this method returns null to the caller
        /// </summary>
        /// <param name="versionedServiceName"></param>
        /// <returns></returns>
        public static string AdjustServiceNameToLatestElseNull(string versionedServiceName)
        {
            // A fixed version string is tried first. Only when it does not occur is the regex
            // used. Comparison ignores case, and null is returned when neither step changes the
            // name, for example "/Base.svc" with no version.
            var latestServiceName = versionedServiceName.Replace(
                "3.5.1.1", "Latest"
            );

            // The regex replaces every matching "/n.n.n/" or "/n.n.n.n/" segment with "/Latest/".
            // For "/api/1.2.3/Base.svc" this gives "/api/Latest/Base.svc".
            if( latestServiceName.Equals(versionedServiceName, StringComparison.OrdinalIgnoreCase) )
                latestServiceName = __slashThreeOrFourDigitVersionSlashRegEx.Replace(
                    latestServiceName,
                    "/" + "Latest" + "/");

            if( !latestServiceName.Equals(versionedServiceName, StringComparison.OrdinalIgnoreCase) )
                return latestServiceName;

            return null;
        }

        #endregion // private helpers

        /// <summary>
        /// Changes the user email address.
        /// </summary>
        /// <param name="emailAddressChange">The email address change.</param>
        /// <param name="callback">The on result.</param>
        /// <returns></returns>
        public IUserOperation ChangeUserEmailAddress(
            MiviNor.DataContracts.User.EmailAddressChange emailAddressChange,
            OnResult<IUserOperation> callback = null
            )
        {
            return WebAccessor.Post<MiviNor.DataContracts.User.EmailAddressChange, IUserOperation>(
                    ServiceName,
                    "ChangeUserEmailAddress",
                    null,
                    emailAddressChange,
                    callback
                    );
        }


        /// <summary>
        /// Gets the current user contacts.
        /// </summary>
        /// <param name="onResult">The on result.</param>
        /// <returns>List&lt;IContactInfo&gt;.</returns>
        public IList<IContactInfo> GetCurrentUserContacts(OnResult<List<IContactInfo>> onResult = null )
        {
            return WebAccessor.Get<List<IContactInfo>>(
                ServiceName,
                "GetCurrentUserContacts",
                null,
                onResult
            );
        }

        /// <summary>
        /// Add a current user contact given their email address in the contactInfo
        /// </summary>
        /// <param name="contactEmailAddress">The contact email address.</param>
        /// <param name="onResult">The on result.</param>
        /// <returns><see cref="IUserOperation"/> indicating status of the request.</returns>
        public IUserOperation AddCurrentUserContact(
            string contactEmailAddress,
            OnResult<IUserOperation> onResult = null)
        {
            var uriArgs = new QueryStringBuilder();
            uriArgs.AddEmailAddress(contactEmailAddress);

            return WebAccessor.Get<IUserOperation>(
                ServiceName,
                "AddCurrentUserContact",
                uriArgs.ToString(),
                onResult
            );
        }

        /// <summary>
        /// Deletes the current user contact given their contact Id in the contactInfo.
        /// </summary>
        /// <param name="contactId">The contact id.</param>
        /// <param name="onResult">The on result.</param>
        /// <returns><see cref="IUserOperation"/> indicating status of the request.</returns>
        public IUserOperation DeleteCurrentUserContact(
            long contactId,
            OnResult<IUserOperation> onResult = null)
        {
            var uriArgs = new QueryStringBuilder();
            uriArgs.AddContactId(contactId);

            return WebAccessor.Get<IUserOperation>(
                ServiceName,
                "DeleteCurrentUserContact",
                uriArgs.ToString(),
                onResult
            );
        }

        /// <summary>
        /// Send a message to support contact
        /// </summary>
        /// <param name="supportEmailAddress">The email address to use for the support inquiry sender</param>
        /// <param name="subject">The optional subject for the support message</param>
        /// <param name="userMessage">The user message.</param>
        /// <param name="applicationSettings"><see cref="IApplicationSettings"/> </param>
        /// <param name="callback">The on result.</param>
        /// <returns><c>true</c> if success, <c>false</c> otherwise.</returns>
        public bool ContactSupport(
            string supportEmailAddress, 
            string subject,
            string userMessage, 
            IApplicationSettings applicationSettings,
            OnResult<bool> callback = null)
        {
            var contactSupportContext = new ContactSupportContext
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                SupportEmailAddress = supportEmailAddress,
                Subject = subject,
                UserMessage = userMessage
            };

            return WebAccessor.Post<ContactSupportContext, bool>(
                ServiceName,
                "ContactSupport",
                null,
                contactSupportContext,
                callback
            );
        }


        /// <summary>
        /// RequestNewPublisher - Contact Support for users that can't get a listing other than themselves...
        /// provides spot to enter credentials and email...
        /// </summary>
        public bool RequestNewPublisher(
            string subject,
            string userMessage,
            IApplicationSettings applicationSettings,
            OnResult<bool> callback = null)
        {
            var contactSupportContext = new ContactSupportContext
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                Subject = subject,
                UserMessage = userMessage
            };

            return WebAccessor.Post<ContactSupportContext, bool>(
                ServiceName,
                "RequestNewPublisher",
                null,
                contactSupportContext,
                callback
            );
        }


        /// <summary>
        /// Upload Current User Image
        /// </summary>
        /// <param name="localAbsolutePathName">The local absolute path name.</param>
        /// <param name="applicationSettings"><see cref="IApplicationSettings"/> </param>
        /// <param name="cb">The callback as an <see cref="OnResult"/> asynchronous call.</param>
        /// <returns>Id of the uploaded user image, 0 if nothing was uploaded.</returns>
        public int UploadCurrentUserImage(string localAbsolutePathName, IApplicationSettings applicationSettings,  OnResult<bool> cb = null)
        {
            try
            {
                // A timestamp down to tenths of a millisecond is appended to the file name, so
                // repeated uploads of the same file get distinct server names. For "me.png" the
                // result is like "me_202401021504059876.png".
                var serverFileNameWithoutPath = Path.GetFileNameWithoutExtension(localAbsolutePathName)
                    + '_' + DateTime.Now.ToString("yyyyMMddHHmmssffff")
                    + Path.GetExtension(localAbsolutePathName);


                // When _miviNorClient is null, documentInformation is null, nothing is sent to
                // the server, and 0 is returned.
                var documentInformation = _miviNorClient?.FileServiceClient.UploadDoc(
                    localAbsolutePathName,
                    PublisherId.UserImages,
                    serverFileNameWithoutPath,
                    UploadMode.SynchronousFirstToComplete,
                    StorageMode.Permanent,
                    Access.Public);

                int userImageId = 0;
                // The image is registered as the user's picture only after the upload returns
                // document information. The callback is used only for this second call.
                if (documentInformation != null)
                {
                    userImageId = documentInformation.DocumentId;

                    var queryStringBuilder = new QueryStringBuilder(applicationSettings?.CurrentQueryContext)

                        .AddImageId(userImageId);

                    WebAccessor.Get<bool>(
                        ServiceName,
                        "SetCurrentUserImage",
                        queryStringBuilder.ToString(),
                        cb);
                }
                return userImageId;
            }
            catch( Exception ex )
            {
                // Every failure, from either the upload or the server call, is rethrown in wrapped
                // form.
                throw MiviNorClient.WrapException(ex);
            }
        }
    }
}
