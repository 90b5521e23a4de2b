/*
 * Defines the session contract: creating and authenticating sessions, registering accounts,
 * signing out, and maintaining the signed-in user's profile, preferences, password, email and
 * image. It also covers impersonation, purchasing-account login, subscriptions, version handling
 * and analytics settings. Most operations return an ISessionInfo or an IUserOperation result
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Interface
{
    public interface ISessionHandler
    {
        event UserAuthenticatedDelegate UserAuthenticateEvent;
        bool IsSubscriptionFeatureEnabled { get; }
        ISessionInfo CreateSessionInfo(IAuthenticatedUser authenticatedUser = null);
        /// <summary>
        /// Both arguments default to null, so a caller may pass credentials, an already
        /// authenticated user, or neither.
        /// </summary>
        ISessionInfo AuthenticateAndEstablish(ICredentials credentials = null, IAuthenticatedUser user = null);
        void ShutDown();
        IUser UpdateUser(IUser user, IUserInfo userInfo);
        void GetUserInformation(IUser user);
        bool VerifyUserInfo(ICredentials credentials);
        ZalveRoUserSubscriptionInfo GetUserSubscriptionInfo();

        /// <summary>
        /// Converts the user preference object into JSON and saves it to the local file
        /// </summary>
        /// <param name="user">The user instance to save the preference in</param>
        /// <param name="userPreferences">The user preferences that will be saved.</param>
        IUserPreferences UpdateUserPreferences(IUser user, IUserPreferences userPreferences);
        /// <summary>
        /// Returns the new session and also hands back the authenticated user through the out
        /// parameter.
        /// </summary>
        ISessionInfo CreateNewAccount(ICredentials credentials, out IAuthenticatedUser authenticatedUser);
        bool CanOpenSessionWithSavedUser();
        void DeleteSavedUserInfo();
        void SignOutCurrentUser();
        IUserOperation ResetUserPassword(string emailAddress);
        IUserOperation ChangeUserPassword(string oldPassword, string newPassword);
        /// <summary>
        /// The work is passed in as a delegate, so the implementation controls when and how it runs
        /// against the property cache.
        /// </summary>
        void SynchronizePropertyCacheAccess(Action action);
        ILoginResultInfo<IPurchasingAccountInfoExt> AuthenticatePurchasingAccount(ICredentialsBase credentials, List<Brand> brands, IPurchasingAccountInfoExt purchasingAccountInfo);
        IVersionHandler VersionHandler { get; }
        IAnalyticsSettings AnalyticsSettings { get; }
        void UpdateAnalyticsSettings();
        IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password);
        /// <summary>
        /// Pairs with RevertImpersonatedSession; an impersonated session is reported through
        /// ISessionInfo.IsSessionImpersonated.
        /// </summary>
        IImpersonatedUser ImpersonateUser(string impersonatedUserEmailAddress, string password, List<Brand> clientAvailableBrands);
        void RevertImpersonatedSession();
        IClientMcOrganizationProductInfo CreateSubscription(int productPricingId);
        int UploadCurrentUserImage(string localAbsolutePathName);
    }
}
