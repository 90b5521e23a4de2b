/*
 * Manages the client's web session with the server: starting it, replacing it for an impersonated
 * user, reverting to the original user and ending it. All session data sits in one
 * `ServicesSessionState` object that is swapped whole, and the public properties read through
 * whatever state is current. Impersonation keeps the prior state in `ImpersonatedFrom`, so
 * reverting swaps it back. `BeginWebSession` must run before impersonation or ending, which check
 * `SessionStartedAt` and throw `ClientException` when it is not set. Machine attributes and
 * version information are static, so every instance in the process shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using MiviNor.Mobile.CommonPCL;

namespace MiviNor.Client.Services.Remote
{
   public class ServicesSession : IServicesSession
   {
      /// <summary>
      /// Static cache filled on first read of `CachedMachineAttributes` and shared by all sessions.
      /// </summary>
      private static Dictionary<string, string> __machineAttributesBackingStore = new Dictionary<string, string>();
      /// <summary>
      /// Static, so a version fetched by one session is reused by the synchronous begin path of any
      /// later session.
      /// </summary>
      private static IVersionInformation __versionInfo;

      public static Dictionary<string, string> CachedMachineAttributes
      {
         get
         {
            lock (__machineAttributesBackingStore)
            {
               // An empty store means nothing has been gathered yet. If `GetAll` itself returns an
               // empty dictionary, it is queried again on the next read. The out message is
               // discarded.
               if (__machineAttributesBackingStore.Count == 0)
               {
                  string message;
                  var attributes = new MachineAttributes();
                  var found = attributes.GetAll(out message);
                  __machineAttributesBackingStore = found;
               }

               return __machineAttributesBackingStore;
            }
         }
      }

      public IVersionInformation VersionInformation
      {
         get { return __versionInfo; }
         private set { __versionInfo = value; }
      }
      /// <summary>
      /// These members read through `State`, so they always reflect the active state object,
      /// switching together when impersonation swaps it.
      /// </summary>
      public bool IsInProgress { get { return State.IsInProgress; } }
      public DateTime? SessionStartedAt { get { return State.SessionStartedAt; } }
      public DateTime? SessionEndedAt { get { return State.SessionEndedAt; } }
      public string SessionToken { get { return State.SessionToken; } }
      public int ClientTraceId { get { return State.ClientTraceId; } set { State.ClientTraceId = value; } }
      public IMiviNorUser MiviNorUser { get { return State.MiviNorUser; } }
      public IMiviNorClient CloudClient { get { return State.CloudClient; } }
      public ServerStatus WebServicesStatus { get { return State.WebServicesStatus; } }
      public IServicesSessionState ImpersonatedFrom { get { return State.ImpersonatedFrom; } }

      /// <summary>
      /// Copied into each `BeginWebSession` contract built by the parameter overload. Null leaves
      /// the server's subscription setting alone.
      /// </summary>
      public static bool? OverrideSubscriptionFlagOnServer = null;

      #region Private Properties

      private object _stateLock = new object();
      private ServicesSessionState _stateVolatile;
      /// <summary>
      /// Readers and writers go through a lock so that swapping in a whole new state object is seen
      /// consistently across threads.
      /// </summary>
      private ServicesSessionState State
      {
         get
         {
            lock (_stateLock) { return _stateVolatile; };
         }
         set
         {
            lock (_stateLock) { _stateVolatile = value; };
         }
      }

      #endregion

      #region Constructors

      public ServicesSession(MiviNorClient miviNorClient)
      {
         State = new ServicesSessionState(miviNorClient);
      }

      #endregion // Constructors

      #region IServicesSession Member Functions

      public BeginWebSessionResponse BeginWebSession(
            string machineTokenOpt = null,
            List<string> userTokensOpt = null,
            DatabaseSourceOverride ruleDatabaseSourceOverride = DatabaseSourceOverride.None,
            ClientAppPrivateLabel privateLabel = ClientAppPrivateLabel.Renvator,
            ApplicationType applicationType = ApplicationType.Manufacturing,
            LanguageId defaultLanguage = LanguageId.English,
            OnResult cb = null)
      {
         // Builds the contract from the cached machine attributes plus the caller's options, then
         // defers to the contract overload.
         var webSession = new BeginWebSession()
         {
            //Don't need to pass in currentBrand since WebServices can determine current session is created by renvaTor
            MachineAttributes = CachedMachineAttributes,
            MachineTokenOpt = machineTokenOpt,
            UserTokensOpt = userTokensOpt,
            RuleDatabaseSourceOverride = ruleDatabaseSourceOverride,
            ClientPrivateLabel = privateLabel,
            ApplicationType = applicationType,
            DefaultLanguage = defaultLanguage,

            EnableSubscriptionsForTestOverride = OverrideSubscriptionFlagOnServer
         };

         return BeginWebSession(webSession, cb);
      }
      public BeginWebSessionResponse BeginWebSession(BeginWebSession beginWebSessionContract, OnResult cb = null)
      {
         // A session can be begun only once per state. Callers must end it first, or start from a
         // state replaced by `UpdateSessionState`.
         if (this.SessionStartedAt != null)
         {
            throw new ClientException(message: "Session was already in progress.");
         }

         // With a callback, the call returns at once. The callback gets either the first exception
         // or null after both the session and the version have been received.
         if (cb != null)
         {
            return ((IBaseServiceClient)CloudClient.BaseServiceClient).BeginWebSession(beginWebSessionContract, (beginWebSessionResponse, ex) =>
                {
                   if (ex != null)
                   {
                      cb(ex); // Report Exception
                      return;
                   }

                   // We use BSRV Version, Not WSRV
                   State.SessionToken = beginWebSessionResponse.SessionToken;
                   // Local session fields are set only after the server returns a token, so a
                   // failed begin leaves the state untouched.
                   State.SessionStartedAt = DateTime.UtcNow;
                   State.SessionEndedAt = null;

                   ((IBaseServiceClient)CloudClient.BaseServiceClient).GetVersion((versionString, ex2) =>
                    {
                       if (ex2 != null)
                       {
                          cb(ex2); // Report Error
                          return;
                       }

                       // The version is assigned before success is reported, so the callback can
                       // read `VersionInformation`.
                       VersionInformation = versionString;
                       cb(null); // Report Success
                    });
                });
         }

         BeginWebSessionResponse retVal = null;
         //This is a time consuming operation that can be executed asynchronously
         Parallel.Invoke(() =>
         {
            retVal = ((IBaseServiceClient)CloudClient.BaseServiceClient).BeginWebSession(beginWebSessionContract);
         },
            () =>
         {
            // The server is asked for the version only when no session in the process has cached
            // it yet.
            VersionInformation = VersionInformation ?? ((IBaseServiceClient)CloudClient.BaseServiceClient).GetVersion();
         });
         // We use BSRV Version, Not WSRV
         State.SessionToken = retVal.SessionToken;
         State.SessionStartedAt = DateTime.UtcNow;
         State.SessionEndedAt = null;
         // A freshly begun session is never an impersonated one.
         State.ImpersonatedFrom = null;

         return retVal;
      }

      /// <summary>
      /// Please Call BeginSession() Before calling this function to start a parent session.
      /// </summary>
      public IImpersonatedUser BeginImpersonatedSession(
              string emailAddress,
              string requesterPassword,
              List<Brand> clientAvailableBrands)
      {
         return BeginImpersonatedSession(new ImpersonateUser()
         {
            EmailAddress = emailAddress,
            RequesterPassword = requesterPassword,
            SessionBrands = clientAvailableBrands
         });
      }
      /// <summary>
      /// Please Call BeginSession() Before calling this function to start a parent session.
      /// </summary>
      public ImpersonatedUser BeginImpersonatedSession(ImpersonateUser impersonateUserContract)
      {
         // Only one impersonation level is supported: it must start from a non-impersonated state
         // that already has a session.
         if (this.ImpersonatedFrom != null)
         {
            throw new ClientException(message: "Unable to Begin a new Impersonated Session because one was already in progress.");
         }

         if (this.SessionStartedAt == null)
         {
            throw new ClientException(message: "Unable to begin impersonated session because no intial user session was in progress.");
         }

         // The server result is returned even on failure, so callers check `UserOperationResult`
         // themselves. In that case the current state is left unchanged.
         ImpersonatedUser impersonatedUser = CloudClient.UserAdminServiceClient.ImpersonateUser(impersonateUserContract);
         if (impersonatedUser.AuthenticatedUser.UserOperationResult == UserOperationResult.Success)
         {
            var newState = new ServicesSessionState(CloudClient);
            newState.SessionToken = impersonatedUser.NewSession.SessionToken;
            newState.SessionStartedAt = DateTime.UtcNow;

            // The parent state is kept intact in `ImpersonatedFrom`. `RevertImpersonatedSession`
            // restores it, and its token stays valid on the client side.
            newState.ImpersonatedFrom = this.State;
            State = newState;
         }

         return impersonatedUser;
      }

      /// <summary>
      /// Tells the client to End the current impersonated session
      /// </summary>
      /// <param name="serverSideSessionAlreadyEnded">Needs to be set to TRUE if the server side session was already ended as part of ImpersonatedLogout</param>
      public void RevertImpersonatedSession(bool serverSideSessionAlreadyEnded = false)
      {
         if (ImpersonatedFrom == null)
         {
            throw new ClientException(message: "Unable to revert.  An Impersonated Session was not in progress.");
         }

         try
         {
            // Pass true when the server has already ended the impersonated session, to skip the
            // second `EndSession` call.
            if (!serverSideSessionAlreadyEnded)
               EndSession();
         }
         catch (Exception ex)
         {
            ClientWebServiceException exception = ex as ClientWebServiceException;
            if (exception != null)
            {
               ClientWebServiceExceptionParser exceptionParser = new ClientWebServiceExceptionParser(exception);
               // These two server reasons mean there was no live session to end, so the revert is
               // treated as successful. The `finally` block still restores the parent state.
               if ((exceptionParser.MiviNorWebSessionExceptionReason == MiviNorWebSessionException.Reason.ATTEMPT_TO_END_INVALID_SESSION)
                   || (exceptionParser.MiviNorWebSessionExceptionReason == MiviNorWebSessionException.Reason.END_SESSION_BEFORE_LOCAL_SESSION_EXISTED))
               {
                  // Expected for Internal Users doing TEST IMPERSONATION
                  return;
               }
            }

            // Other failures are logged but not rethrown, so a revert never fails because of the
            // server call.
            Logger.Current.LogSafe(ex, true);
         }
         finally
         {
            // Runs on every path, including the early return, so the client always goes back to
            // the parent session.
            State = ImpersonatedFrom as ServicesSessionState;
         }
      }

      public void UpdateSessionState(string newSessionToken)
      {
         // Replaces the whole state with one built from the given token, which also drops any
         // impersonation parent.
         var newState = new ServicesSessionState(CloudClient);
         newState.SessionToken = newSessionToken;
         newState.SessionStartedAt = DateTime.UtcNow;
         newState.SessionEndedAt = null;

         State = newState;
      }

      public void EndSession(OnResult<bool> cb = null)
      {
         if (this.SessionStartedAt == null)
         {
            throw new ClientException(message: "Session not in progress.");
         }

         try
         {
            // A false result from the server is turned into an exception. Either way, the
            // `finally` block marks the local state as ended.
            if (!CloudClient.BaseServiceClient.EndSession())
            {
               throw new ClientException(message: "Error while calling EndSession on server. Assuming ended.");
            }
         }
         finally
         {
            // Runs even when the server call throws, so the client never keeps treating a session
            // as live after an end attempt.
            lock (_stateVolatile)
               State.EndSession();
         }
      }

      /// <summary>
      /// Signs out the authenticated client users and ends server side sessions for the current user
      /// so that users connecting from alternate machines are automatically logged out.
      /// </summary>
      public void SignOutUserAndEndSession(OnResult<bool> cb = null)
      {
         if (this.SessionStartedAt == null)
         {
            throw new ClientException(message: "Session not in progress.");
         }

         try
         {
            // Unlike `EndSession`, this passes the callback through to the server call.
            if (!CloudClient.BaseServiceClient.SignOutUserAndEndSession(cb))
            {
               throw new ClientException(message: "Error while calling EndSession on server. Assuming ended.");
            }
         }
         finally
         {
            // As in `EndSession`, local state is marked ended whether the server call succeeds,
            // returns false or throws.
            lock (_stateVolatile)
               State.EndSession();
         }
      }

      #endregion // IServicesSession Member Functions
   } // ServicesSession
}
