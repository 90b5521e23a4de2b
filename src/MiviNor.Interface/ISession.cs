using System.Collections.Concurrent;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using System;
using System.Collections.Generic;

namespace MiviNor.Interface
{
    /// <summary>
    /// A user's session: opening and closing it, account operations, cached credentials and
    /// impersonation.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        /// Gets the unique session information, if any, for the user that is the owner of this object.
        /// </summary>
        /// <value>
        /// The session information of the owner of this information.
        /// </value>
        ISessionInfo Info { get; }

        /// <summary>
        /// Session of the user who started an impersonation; used when reverting.
        /// </summary>
        ISessionInfo ImpersonatedBySessionInfo { get; }

        /// <summary>
        /// Returns the Session Status based on whether the web services need to be contacted and whether session info is valid
        /// </summary>
        SessionStatus Status { get; }

        /// <summary>
        /// Handles caching of jobs created while in custom Tool Mode, but performed while in Ecommerce Mode. 
        /// Each value is the purchasing account info id to be used for the corresponding job id.
        /// The first value in the collection will be used in all subsequent web service calls as the current PurchasingAccountInfo. 
        /// Others are used only to notify the user that the account has changed the screen
        /// </summary>
        ConcurrentDictionary<long, ICachedPurchasingAccountInfo> CustomToolJobToPurchasingAccountDictionary { get; }

        /// <summary>
        /// E-commerce credentials cached per brand, held in a concurrent dictionary for access from
        /// several threads.
        /// </summary>
        ConcurrentDictionary<Enum.Brand, ISecuredCredentialsBase> EcommerceCachedCredentials { get;}

        /// <summary>
        /// Credentials cached per purchasing account, keyed by the account object itself, so
        /// lookups depend on how that type defines equality.
        /// </summary>
        ConcurrentDictionary<IPurchasingAccountInfoExt, ISecuredCredentialsBase> PurchasingAccountCachedCredentials { get;}

        /// <summary>
        /// Open a session for the specified user.
        /// </summary>
        /// <param name="user">a valid <see cref="DataContractsInterface.IAuthenticatedUser"/> instance.</param>
        /// <exception cref="ArgumentNullException">user</exception>
        void Open(IAuthenticatedUser user);

        /// <summary>
        /// Open a session for specified credentials.
        /// </summary>
        /// <param name="credentials">Credentials of the user that is going to have a session associated to.</param>
        void Open(ICredentials credentials);

        /// <summary>
        /// Closes the current session.
        /// </summary>
        void Close(bool shutDown = true);

        /// <summary>
        /// Updates the user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="userInfo">The user information.</param>
        /// <returns></returns>
        IUser UpdateUser(IUser user, IUserInfo userInfo);

        /// <summary>
        /// Gets the user information.
        /// </summary>
        /// <param name="user">The user.</param>
        void GetUserInformation(IUser user);

        /// <summary>
        /// Verifies if a email address is already in use.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <returns></returns>
        bool VerifyUserInfo(ICredentials credentials);

        /// <summary>
        /// Gets the user subscription information.
        /// </summary>
        /// <returns></returns>
        ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo();

        /// <summary>
        /// Updates the user preferences.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="userPreferences">The user preferences.</param>
        /// <returns></returns>
        IUserPreferences UpdateUserPreferences(IUser user, IUserPreferences userPreferences);

        /// <summary>
        /// Creates a new account.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <returns>the created user</returns>
        IAuthenticatedUser CreateNewAccount(ICredentials credentials);

        /// <summary>
        /// Signs out the current user; separate from Close, which can also shut down.
        /// </summary>
        void SignOutCurrentUser();

        /// <summary>
        /// Starts a password reset for the given address; the result object reports the outcome.
        /// </summary>
        IUserOperation ResetUserPassword(string emailAddress);

        /// <summary>
        /// Requires the old password, so a changed password cannot be set without knowing the
        /// current one.
        /// </summary>
        IUserOperation ChangeUserPassword(string oldPassword, string newPassword);

        /// <summary>
        /// Runs the action while holding exclusive access to the property cache; keep actions short
        /// to avoid blocking other callers.
        /// </summary>
        void SynchronizePropertyCacheAccess(Action action);

        /// <summary>
        /// Authenticates the eCommerce cached credentials.
        /// </summary>
        /// <param name="brands">The brands.</param>
        /// <param name="credentials">The credentials.</param>
        /// <param name="purchasingAccountInfo">The purchasing account information.</param>
        /// <returns>New PurchasingAccountInfo.</returns>
        ILoginResultInfo<IPurchasingAccountInfoExt> AuthenticatePurchasingAccount(List<Enum.Brand> brands, ICredentialsBase credentials,
            IPurchasingAccountInfoExt purchasingAccountInfo);

        /// <summary>
        /// Returns the analytics settings that apply to this session.
        /// </summary>
        IAnalyticsSettings GetAnalyticsSettings();

        /// <summary>
        /// The password confirms the address change.
        /// </summary>
        IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password);

        /// <summary>
        /// Starts acting as another user; requires the requester's password and the brands
        /// available on the client.
        /// </summary>
        IImpersonatedUser ImpersonateUser(string impersonatedUserEmailAddress, string requesterPassword,
            List<Enum.Brand> clientAvailableBrands);

        /// <summary>
        /// Returns to the session saved in ImpersonatedBySessionInfo.
        /// </summary>
        void RevertImpersonatedSession();

        /// <summary>
        /// Uploads the image from the absolute local path and returns an integer result.
        /// </summary>
        int UploadCurrentUserImage(string localAbsolutePathName);
    }
}
