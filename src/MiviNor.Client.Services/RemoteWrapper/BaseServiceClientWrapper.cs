/*
 * Wraps the inherited remote user-service calls in shorter methods that supply the shared settings
 * and pass null as the final argument, and adds a session sign-in flow on top of them.
 * AuthenticateSession picks one of three routes in order: explicit credentials, then the first
 * saved token marked keep-signed-in, then, for one private label only, a new guest user that is
 * signed in again through its fresh token. A rejected result becomes an AuthenticationException
 * whose message is the result name. Some successful sign-ins store the returned user token through
 * IdentityTokensHandler under the private label, and _appSettings supplies the query context for
 * every request it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class BaseServiceClientWrapper : BaseServiceClient, IBaseServiceClientWrapper
    {
        /// <summary>
        /// Supplies CurrentQueryContext for each request built here, the fallback settings for
        /// ResetUserPassword and the fallback language for ChangeUserEmailAddress.
        /// </summary>
        private readonly IApplicationSettings _appSettings;

        public BaseServiceClientWrapper(IApplicationSettings appSettings, MiviNorClient miviNorClient)
            : base(miviNorClient)
        {
            _appSettings = appSettings;
        }

        /// <summary>
        /// Signs in with email and password; TransferJobsFromGuest is set only when the credentials
        /// carry UpgradingFromUserId.
        /// </summary>
        private IAuthenticatedUser AuthenticateWithRequestedUser(ICredentials credentials, ClientAppPrivateLabel privateLabel, List<Brand> clientSupportedBrandList)
        {
            var authenticateUser = new AuthenticateUser
            {
                QueryContext = new QueryContextFields(_appSettings.CurrentQueryContext),
                EmailAddressOpt = credentials.UserName,
                PasswordOpt = credentials.Password,
                KeepMeSignedInOnThisMachine = true,
                RememberMeOnThisMachine = true,
                TransferJobsFromGuest = credentials.UpgradingFromUserId.HasValue,
                SessionBrands = clientSupportedBrandList,
                CurrentClientBuildVersion = "3.5.1.465"
            };

            var user = this.AuthenticateUser(authenticateUser, null);

            // An out-of-date client version still counts as a successful sign-in here, so the user
            // is returned rather than thrown; any other non-OK result throws.
            if (user.UserOperationResult != UserOperationResult.AuthenticationOK && user.UserOperationResult != UserOperationResult.AuthenticationVersionOutOfDate)
            {
                throw new AuthenticationException(user.UserOperationResult.ToString());
            }

            // Session state changes only when the server returns a non-blank session token;
            // otherwise the existing state is left as it is.
            if (!user.NewSessionToken.IsNullOrEmptyOrWhiteSpace())
            {
                Session.UpdateSessionState(user.NewSessionToken);
            }

            // With RememberMe, the token is kept only for a fully valid sign-in: an out-of-date
            // version or a degraded session without a valid subscription skips saving. Without
            // RememberMe, the stored tokens are deleted instead.
            if (credentials.RememberMe)
            {
                if (user.UserOperationResult != UserOperationResult.AuthenticationVersionOutOfDate && !user.SessionIsDegraded_NoValidSubscription)
                {
                    SaveNewUserToken(user, privateLabel);
                }
            }
            else
            {
                this.DeleteUserTokens();
            }

            return user;
        }

        /// <summary>
        /// Signs in with a stored token rather than a password.
        /// </summary>
        private IAuthenticatedUser AuthenticateWithFirstSavedUser(Dictionary<string, IUserInfo> userInformationByTokenOpt, ClientAppPrivateLabel privateLabel, List<Brand> clientSupportedBrandList)
        {
            // The result is a nullable KeyValuePair: it is null when the map is null, and a
            // default pair with a null Key when no entry is keep-signed-in. The Key check below
            // catches both cases and returns null.
            var userToken = userInformationByTokenOpt?.FirstOrDefault(userInformationByToken => userInformationByToken.Value.KeepMeSignedInOnThisMachine);
            if (userToken?.Key == null)
            {
                return null;
            }
            var authenticateUser = new AuthenticateUser
            {
                QueryContext = new QueryContextFields(_appSettings.CurrentQueryContext),
                UserTokenOpt = userToken.Value.Key,
                KeepMeSignedInOnThisMachine = true,
                RememberMeOnThisMachine = true,
                SessionBrands = clientSupportedBrandList,
                CurrentClientBuildVersion = "3.5.1.465"
            };

            var user = this.AuthenticateUser(authenticateUser, null);
            // Unlike the password route, only AuthenticationOK is accepted, so an out-of-date
            // version throws. This route neither updates session state nor saves tokens.
            if (user?.UserOperationResult != UserOperationResult.AuthenticationOK)
            {
                throw new AuthenticationException(user?.UserOperationResult.ToString());
            }

            return user;
        }

        /// <summary>
        /// Creates a passwordless Guest user and saves its token unless the session is degraded.
        /// privateLabel is used only to pick where the token is saved.
        /// </summary>
        private IAuthenticatedUser CreateGuestUserAndAuthenticate(ClientAppPrivateLabel privateLabel)
        {
            var createUser = new CreateUser
            {
                UserInformation = new UserInfo
                {
                    UserType = UserType.Guest,
                    RememberMeOnThisMachine = true,
                    KeepMeSignedInOnThisMachine = true
                },
                UserPassword = null,
                QueryContext = new QueryContextFields(_appSettings.CurrentQueryContext)
            };

            var user = this.CreateUser(createUser, null);
            if (user.UserOperationResult != UserOperationResult.AuthenticationOK)
            {
                throw new AuthenticationException(user.UserOperationResult.ToString());
            }

            if (!user.SessionIsDegraded_NoValidSubscription)
            {
                SaveNewUserToken(user, privateLabel);
            }

            return user;
        }

        /// <summary>
        /// Wraps the single new token in a one-item list and passes the private label as its int
        /// value.
        /// </summary>
        public static void SaveNewUserToken(IAuthenticatedUser authenticatedUser, ClientAppPrivateLabel privateLabel)
        {
            var newTokens = new List<string>() {authenticatedUser.NewUserToken};
            IdentityTokensHandler.SetUserTokens(newTokens, (int) privateLabel);
        }

        /// <summary>
        /// This method and the getters below only forward to the inherited overloads, supplying
        /// null as the last argument.
        /// </summary>
        public bool UpdateUser(IUserInfo userInfo)
        {
            return this.UpdateUserInformation(userInfo, null);
        }

        public void DeleteUserTokens()
        {
            IdentityTokensHandler.DeleteUserTokens();
        }

        /// <summary>
        /// The argument order is swapped for the inherited overload, which takes the settings
        /// first.
        /// </summary>
        public bool UpdateUserPreferences(IUserPreferences userPreferences, IApplicationSettings applicationSettings)
        {
            return this.UpdateUserPreferences(applicationSettings, userPreferences, null);
        }

        public IUserInfo GetUserInformation()
        {
            return this.GetUserInformation(null);
        }

        public IUserInfoComplete GetUserInfoComplete(IApplicationSettings applicationSettings)
        {
            return this.GetUserInfoComplete(applicationSettings, null);
        }

        public IUserPreferences GetUserPreferences()
        {
            return this.GetUserPreferences(null);
        }

        /// <summary>
        /// Order matters: credentials win even if saved tokens exist, and saved tokens win over
        /// guest creation.
        /// </summary>
        public IAuthenticatedUser AuthenticateSession(ClientAppPrivateLabel privateLabel, List<Brand> clientSupportedBrandList, Dictionary<string, IUserInfo> userInformationByTokenOpt = null, ICredentials credentials = null)
        {
            if (credentials != null)
            {
                return this.AuthenticateWithRequestedUser(credentials, privateLabel, clientSupportedBrandList);
            }

            // A non-empty map is final. If none of its entries is keep-signed-in, null is returned
            // rather than falling through to guest creation.
            if (userInformationByTokenOpt.AnyOpt())
            {
                return this.AuthenticateWithFirstSavedUser(userInformationByTokenOpt, privateLabel, clientSupportedBrandList);
            }

            // Automatically Create Guest User if no prior user and authenticate.
            if (privateLabel == ClientAppPrivateLabel.InstantQuoteApp)
            {
                // Example: with no credentials, no saved tokens and InstantQuoteApp, a guest is
                // created first, then signed in through the token-based route.
                var guestUser = this.CreateGuestUserAndAuthenticate(privateLabel);
                // The one-entry map pairs the guest's NewUserToken with the returned
                // UserInformation. That sign-in happens only if the returned info has
                // KeepMeSignedInOnThisMachine set; otherwise null comes back.
                return this.AuthenticateWithFirstSavedUser(new Dictionary<string, IUserInfo> { { guestUser.NewUserToken, guestUser.UserInformation } }, privateLabel, clientSupportedBrandList);
            }

            // Reached with no credentials, no saved tokens and any label other than
            // InstantQuoteApp.
            throw new AuthenticationException(UserOperationResult.None.ToString());
        }

        /// <summary>
        /// Builds a MachineShop account in which the email address also serves as the user name. Id
        /// is the upgrading user's id, or 0 when absent. The result is returned unchecked, and no
        /// token is saved here.
        /// </summary>
        public IAuthenticatedUser CreateNewAccount(ICredentials credentials)
        {
            var createUser = new CreateUser
            {
                UserInformation = new UserInfo
                {
                    Id = credentials.UpgradingFromUserId.GetValueOrDefault(),
                    UserType = UserType.MachineShop,
                    EmailAddress = credentials.UserName,
                    UserName = credentials.UserName,
                    FirstName = credentials.FirstName,
                    LastName = credentials.LastName,
                    CompanyName = credentials.CompanyName,
                    JobTitle = credentials.JobTitle,
                    PrimaryAddress = credentials.PrimaryAddress,
                    Industry = credentials.Industry,
                    RememberMeOnThisMachine = true,
                    KeepMeSignedInOnThisMachine = true,
                    OptInToEmailMarketing = credentials.OptInToEmailMarketing
                },
                UserPassword = credentials.Password,
                QueryContext = new QueryContextFields(_appSettings.CurrentQueryContext)
            };

            return this.CreateUser(createUser, null);
        }

        /// <summary>
        /// Sends the same profile fields as CreateNewAccount, without the password or the remember
        /// flags, for verification by the server.
        /// </summary>
        public bool VerifyUserInfo(ICredentials credentials)
        {
            var userInfo = new UserInfo
            {
                Id = credentials.UpgradingFromUserId.GetValueOrDefault(),
                UserType = UserType.MachineShop,
                EmailAddress = credentials.UserName,
                UserName = credentials.UserName,
                FirstName = credentials.FirstName,
                LastName = credentials.LastName,
                CompanyName = credentials.CompanyName,
                JobTitle = credentials.JobTitle,
                PrimaryAddress = credentials.PrimaryAddress,
                Industry = credentials.Industry,
                OptInToEmailMarketing = credentials.OptInToEmailMarketing
            };

            return this.VerifyUserInfo(userInfo, _appSettings, null);
        }

        public IClientVersionUpgradeAdviceV1 GetClientVersionUpgradeAdviceV1(ClientAppPrivateLabel clientAppPrivateLabel)
        {
            // Always asks for advice on the Beta release type.
            return this.GetClientVersionUpgradeAdviceV1(clientAppPrivateLabel, ReleaseType.Beta, null, null);
        }

        public IUserOperation ResetUserPassword(IApplicationSettings applicationSettings, string emailAddress)
        {
            // A null settings argument falls back to the settings given to the constructor.
            applicationSettings = applicationSettings ?? _appSettings;
            return this.ResetUserPassword(emailAddress, applicationSettings, null);
        }

        public IUserOperation ChangeUserPassword(string oldPassword, string newPassword)
        {
            var passwordChange = new PasswordChange
            {
                CurrentPassword = oldPassword,
                NewPassword = newPassword
            };

            // The base qualifier calls the inherited overload that takes a PasswordChange.
            return base.ChangeUserPassword(passwordChange, null);
        }

        /// <summary>
        /// Forwards to the inherited self-test call that throws an error.
        /// </summary>
        public void ThrowErrorSelfTest()
        {
            this.ThrowErrorSelfTest(null);
        }

        /// <summary>
        /// Forwards to the inherited call that raises a session-expiration exception.
        /// </summary>
        public void SimulateSessionExpired()
        {
            this.ThrowSessionExpirationException(null);
        }

        /// <summary>
        /// Forwards the given settings and invite request unchanged.
        /// </summary>
        public void SendUserInvite(IApplicationSettings applicationSettings, IInviteUserRequest request)
        {
            this.SendUserInvite(applicationSettings, request, null);
        }

        public IUserOperation ChangeUserEmailAddress(string newEmailAddr, string password, LanguageId languageId)
        {
            // Language fallback: a None argument takes the current app language, or English when
            // that is also None.
            if (languageId == LanguageId.None)
            {
                languageId = _appSettings.CurrentLanguage != LanguageId.None ? _appSettings.CurrentLanguage : LanguageId.English;
            }
            // The email and password are trimmed before sending; a null value stays null.
            var emailAddressChange = new EmailAddressChange
            {
                NewEmailAddress = newEmailAddr?.Trim(),
                Password = password?.Trim(),
                LanguageId = languageId
            };

            return this.ChangeUserEmailAddress(emailAddressChange, null);
        }

        /// <summary>
        /// Returns the server's contact list for the signed-in user as-is.
        /// </summary>
        public IList<IContactInfo> GetCurrentUserContacts()
        {
            return this.GetCurrentUserContacts(null);
        }

        public IUserOperation AddCurrentUserContact(string contactEmailAddress)
        {
            return this.AddCurrentUserContact(contactEmailAddress, null);
        }

        /// <summary>
        /// Contacts are removed by their numeric id, not by email address.
        /// </summary>
        public IUserOperation DeleteCurrentUserContact(long contactId)
        {
            return this.DeleteCurrentUserContact(contactId, null);
        }

        /// <summary>
        /// The path and settings are forwarded unchanged, and the server's int result is returned
        /// as-is.
        /// </summary>
        public int UploadCurrentUserImage(string localAbsolutePathName, IApplicationSettings applicationSettings)
        {
            return this.UploadCurrentUserImage(localAbsolutePathName, applicationSettings, null);
        }
    }
}
