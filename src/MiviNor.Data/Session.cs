/*
 * Wraps a session handler to open, close, impersonate and revert a user session, tracking its
 * status and current session info, while most user and account operations pass straight through to
 * the handler. The constructor picks how to open: no credentials opens with the given user,
 * registering credentials create an account first, and other credentials authenticate. Open, Close
 * and CreateUserAndOpen return early when the status already matches, so repeated calls change
 * nothing. Three concurrent dictionaries start empty and serve as per-session caches that callers
 * fill.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Authentication;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class Session : ISession
    {
        public ISessionInfo Info { get; private set; }
        public ISessionInfo ImpersonatedBySessionInfo { get; private set; }

        
        public SessionStatus Status
        {
            get => _status;
            private set=> _status = value;
        }
        /// <summary>
        /// Starting closed lets the constructor's first open attempt get past the already-open
        /// check.
        /// </summary>
        private SessionStatus _status = SessionStatus.Closed;

        private readonly ISessionHandler _sessionHandler;

        /// <summary>
        /// This represent the session username/password for specific brand that is cached to avoid repeated calls to the server for encrypted password
        /// </summary>
        public ConcurrentDictionary<Brand, ISecuredCredentialsBase> EcommerceCachedCredentials { get; private set; }

        /// <summary>
        /// This represent the session username/password for specific purchasing account/brand combination, that is cached to avoid repeated calls to the server for encrypted password
        /// </summary>
        public ConcurrentDictionary<IPurchasingAccountInfoExt, ISecuredCredentialsBase> PurchasingAccountCachedCredentials { get; private set; }

        /// <summary>
        /// This represent custom tool job to cached purchasing account, the value will be set in Create Custom Tool actions and tange tool actions.
        /// </summary>
        public ConcurrentDictionary<long, ICachedPurchasingAccountInfo> CustomToolJobToPurchasingAccountDictionary { get; private set; }

        public Session(ISessionHandler sessionHandler, ICredentials credentials = null, IAuthenticatedUser user = null)
        {
            _sessionHandler = sessionHandler;
            EcommerceCachedCredentials = new ConcurrentDictionary<Brand, ISecuredCredentialsBase>();
            PurchasingAccountCachedCredentials = new ConcurrentDictionary<IPurchasingAccountInfoExt, ISecuredCredentialsBase>();
            CustomToolJobToPurchasingAccountDictionary = new ConcurrentDictionary<long, ICachedPurchasingAccountInfo>();
            // With no credentials, the session opens from the given user, which may also be null.
            if (credentials == null)
            {
                Open(user: user);
            }
            else
            {
                // Registering credentials create the account and open in one step instead of plain
                // authentication.
                if (credentials.IsRegistering)
                {
                    CreateUserAndOpen(credentials);
                }
                else
                {
                    Open(credentials);
                }
            }
            
        }

        /// <summary>
        /// Creates the account through CreateNewAccount, which also replaces Info, then opens only
        /// if the returned user has some authentication level; a level of None throws with the
        /// operation result text and leaves the status closed.
        /// </summary>
        private void CreateUserAndOpen(ICredentials credentials)
        {
            if(Status == SessionStatus.Open)
            {
                return;
            }
            IAuthenticatedUser result = CreateNewAccount(credentials);
            if (result.UserAuthenticationLevel == UserAuthenticationLevel.None)
            {
                throw new AuthenticationException(result.UserOperationResult.ToString());
            }
            Status = SessionStatus.Open;
           
        }

        /// <summary>
        /// Asks the handler to authenticate and set up the session, stores the returned info, then
        /// marks the session open; an already open session is left alone, so switching users needs
        /// Close or SignOutCurrentUser first.
        /// </summary>
        public void Open(IAuthenticatedUser user)
        {
            if (Status == SessionStatus.Open)
            {
                return;
            }
            Info = _sessionHandler.AuthenticateAndEstablish(user: user);
            Status = SessionStatus.Open;
        }

        /// <summary>
        /// Same as the user-based Open, but authenticates with credentials.
        /// </summary>
        public void Open(ICredentials credentials)
        {
            if (Status == SessionStatus.Open)
            {
                return;
            }
            Info = _sessionHandler.AuthenticateAndEstablish(credentials: credentials);
            Status = SessionStatus.Open;
        }

        /// <summary>
        /// Moves to closed; passing false only flips the status and skips the handler shutdown.
        /// Closing an already closed session does nothing.
        /// </summary>
        public void Close(bool shutDown= true)
        {
            if (SessionStatus.Closed == Status)
            {
                return;
            }
            if (shutDown)
            {
                _sessionHandler.ShutDown();
            }
            Status = SessionStatus.Closed;
        }

        public IUser UpdateUser(IUser user, IUserInfo userInfo)
        {
            return _sessionHandler.UpdateUser(user, userInfo);
        }

        public void GetUserInformation(IUser user)
        {
            _sessionHandler.GetUserInformation(user);
        }

        public bool VerifyUserInfo(ICredentials credentials)
        {
            return _sessionHandler.VerifyUserInfo(credentials);
        }

        public ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo()
        {
            return _sessionHandler.GetUserSubscriptionInfo();
        }

        public IUserPreferences UpdateUserPreferences(IUser user, IUserPreferences userPreferences)
        {
            return _sessionHandler.UpdateUserPreferences(user, userPreferences);
        }

        public IAuthenticatedUser CreateNewAccount(ICredentials credentials)
        {
            // Info is replaced with the new account's session info even when the returned user is
            // not authenticated; callers read the returned user to learn the outcome.
            Info = _sessionHandler.CreateNewAccount(credentials, out IAuthenticatedUser authUser);
            return authUser;
        }

        /// <summary>
        /// Unlike Close, this always calls the handler and sets the status closed, even if the
        /// session was already closed.
        /// </summary>
        public void SignOutCurrentUser()
        {
            _sessionHandler.SignOutCurrentUser();
            Status = SessionStatus.Closed;
        }

        public IUserOperation ResetUserPassword(string emailAddress)
        {
            return _sessionHandler.ResetUserPassword(emailAddress);
        }

        public IUserOperation ChangeUserPassword(string oldPassword, string newPassword)
        {
            return _sessionHandler.ChangeUserPassword(oldPassword, newPassword);
        }

        public void SynchronizePropertyCacheAccess(Action action)
        {
            _sessionHandler.SynchronizePropertyCacheAccess(action);
        }

        public ILoginResultInfo<IPurchasingAccountInfoExt> AuthenticatePurchasingAccount(List<Brand> brands, ICredentialsBase credentials, IPurchasingAccountInfoExt purchasingAccountInfo)
        {
            // The handler takes credentials before brands, so the two arguments swap places here.
            return _sessionHandler.AuthenticatePurchasingAccount(credentials, brands, purchasingAccountInfo);
        }

        public IAnalyticsSettings GetAnalyticsSettings()
        {
            return _sessionHandler.AnalyticsSettings;
        }

        public IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password)
        {
            return _sessionHandler.ChangeUserEmailAddress(newEmailAddr, password);
        }

        public IImpersonatedUser ImpersonateUser(string impersonatedUserEmailAddress, string requesterPassword, List<Brand> clientAvailableBrands)
        {
            IImpersonatedUser result = _sessionHandler.ImpersonateUser(impersonatedUserEmailAddress, requesterPassword, clientAvailableBrands);
            // Only the first successful impersonation saves the requester's info; a nested one
            // while already impersonating leaves Info unchanged, so the saved original info is
            // never overwritten. The result is returned either way.
            if(ImpersonatedBySessionInfo == null && result.AuthenticatedUser.UserOperationResult == UserOperationResult.Success)
            {
                // The current info is saved before being replaced so RevertImpersonatedSession can
                // restore it.
                ImpersonatedBySessionInfo = Info;
                Info = _sessionHandler.CreateSessionInfo(result.AuthenticatedUser);
            }
            return result;
        }

        public void RevertImpersonatedSession()
        {
            // Without saved original info there is nothing to revert, and the handler is not
            // called.
            if(ImpersonatedBySessionInfo != null)
            {
                _sessionHandler.RevertImpersonatedSession();
                Info = ImpersonatedBySessionInfo;
                // Clearing the saved info lets a later impersonation save the then-current info
                // again.
                ImpersonatedBySessionInfo = null;
            }
        }

        /// <summary>
        /// Upload the image to the cloud.
        /// The image was selected locally by user
        /// </summary>
        /// <param name="localAbsolutePathName">The local image absolute path name</param>
        /// <returns>If image was uploaded</returns>
        public int UploadCurrentUserImage(string localAbsolutePathName)
        {
            return _sessionHandler.UploadCurrentUserImage(localAbsolutePathName);
        }
    }
}
