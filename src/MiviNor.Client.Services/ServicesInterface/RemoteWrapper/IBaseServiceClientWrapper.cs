/*
 * Extends the base service client with account and session operations: authentication, account
 * creation, password and e-mail changes, contacts, user info and preferences, tokens, and the user
 * image. Account changes and contact edits return an IUserOperation, while updates return a bool
 * or the fetched object.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IBaseServiceClientWrapper : IBaseServiceClient
    {
        IUserOperation AddCurrentUserContact(string contactEmailAddress);
        /// <summary>
        /// Only the private label and the supported brand list are required; the per-token user
        /// info map and the credentials default to null.
        /// </summary>
        IAuthenticatedUser AuthenticateSession(ClientAppPrivateLabel privateLabel, List<Brand> clientSupportedBrandList, Dictionary<string, IUserInfo> userInformationByTokenOpt = null, ICredentials credentials = null);
        /// <summary>
        /// The e-mail change requires the current password and a LanguageId as well as the new
        /// address.
        /// </summary>
        IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password, LanguageId languageId);
        IUserOperation ChangeUserPassword(string oldPassword, string newPassword);
        IAuthenticatedUser CreateNewAccount(ICredentials credentials);
        IUserOperation DeleteCurrentUserContact(long contactId);
        /// <summary>
        /// DeleteUserTokens and SimulateSessionExpired take no arguments and return nothing.
        /// </summary>
        void DeleteUserTokens();
        IClientVersionUpgradeAdviceV1 GetClientVersionUpgradeAdviceV1(ClientAppPrivateLabel clientAppPrivateLabel);
        IList<IContactInfo> GetCurrentUserContacts();
        IUserInfoComplete GetUserInfoComplete(IApplicationSettings applicationSettings);
        IUserInfo GetUserInformation();
        IUserPreferences GetUserPreferences();
        IUserOperation ResetUserPassword(IApplicationSettings applicationSettings, string emailAddress);
        void SendUserInvite(IApplicationSettings applicationSettings, IInviteUserRequest request);
        void SimulateSessionExpired();
        bool UpdateUser(IUserInfo userInfo);
        bool UpdateUserPreferences(IUserPreferences userPreferences, IApplicationSettings applicationSettings);
        /// <summary>
        /// The image upload takes a local absolute path and returns an int, unlike UpdateUser and
        /// UpdateUserPreferences, which return a bool.
        /// </summary>
        int UploadCurrentUserImage(string localAbsolutePathName, IApplicationSettings applicationSettings);
        bool VerifyUserInfo(ICredentials credentials);
    }
}
