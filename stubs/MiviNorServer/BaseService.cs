// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Base.svc — web session, sign-up, sign-in, sign-out, password and e-mail changes, password resets, contacts and
// user preferences, answered from ServerState.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContracts.McSubscription;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class BaseService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Base", "Version", call => new VersionInformation
            {
                ServerVersion = typeof(BaseService).Assembly.GetName().Version.ToString(),
                ClientServerCompatibilityVersion = MiviNor.Enumerations.Constants.Constants.ClientServerCompatibilityVersion
            });
            router.Add("Base", "GetUserProfileOptions", call => catalogue.ProfileOptions);
            router.Add("Base", "BeginWebSession", call => BeginWebSession(state, call.Read<BeginWebSession>()));
            router.Add("Base", "EndSession", call => EndSession(state, call));
            router.Add("Base", "SignOutUserAndEndSession", call => SignOutUserAndEndSession(state, call));
            router.Add("Base", "CreateUser", call => CreateUser(state, catalogue, call, call.Read<CreateUser>()));
            router.Add("Base", "AuthenticateUser", call => AuthenticateUser(state, catalogue, call, call.Read<AuthenticateUser>()));
            router.Add("Base", "GetUserPreferences", call => { lock (state) return ServerState.Copy(state.RequireUser(call).Preferences); });
            router.Add("Base", "UpdateUserPreferences", call => UpdateUserPreferences(state, call, call.Read<UpdateUserPreferences>()));
            router.Add("Base", "GetUserInfoComplete", call =>
            {
                lock (state)
                {
                    var user = state.RequireUser(call);
                    return new UserInfoComplete { UserInfo = ServerState.Copy(user.Info), UserPreferences = ServerState.Copy(user.Preferences), UserProfileOptions = catalogue.ProfileOptions };
                }
            });
            // The picture the user uploaded (File.svc) becomes the user's.
            router.Add("Base", "SetCurrentUserImage", call => JobService.Locked(state, call, user => { user.Info.ImageId = JobService.UploadedImage(state, user, call); return true; }));
            router.Add("Base", "GetUserInformation", call => { lock (state) return ServerState.Copy(state.RequireUser(call).Info); });
            router.Add("Base", "UpdateUserInfo", call => UpdateUserInfo(state, call, call.Read<UserInfo>()));
            router.Add("Base", "ResetUserPassword", call => ResetUserPassword(state, call.Arg(MiviNor.Common.ArgumentNames.EmailAddress)));
            router.Add("Base", "ChangeUserPassword", call => ChangeUserPassword(state, call, call.Read<PasswordChange>()));
            router.Add("Base", "ChangeUserEmailAddress", call => ChangeUserEmailAddress(state, call, call.Read<EmailAddressChange>()));
            router.Add("Base", "GetCurrentUserContacts", call => { lock (state) return state.RequireUser(call).Contacts.Select(c => ServerState.Copy(c)).ToList(); });
            router.Add("Base", "AddCurrentUserContact", call => AddCurrentUserContact(state, call, call.Arg(MiviNor.Common.ArgumentNames.EmailAddress)));
            router.Add("Base", "DeleteCurrentUserContact", call =>
            {
                lock (state)
                {
                    long id;
                    var contacts = state.RequireUser(call).Contacts;
                    long.TryParse(call.Arg(MiviNor.Common.ArgumentNames.ContactId), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
                    return new UserOperation { UserOperationResult = contacts.RemoveAll(c => c.ContactId == id) > 0 ? UserOperationResult.Success : UserOperationResult.Failed };
                }
            });
            // This server sets no private-label options and tracks no analytics: empty settings. A brand's settings are the
            // attributes of its catalogue entry named as settings (CanCheckAvailabilityForBrand="true" ...).
            router.Add("Base", "GetClientAppPrivateLabelSettings", call => new ClientAppPrivateLabelSettings { SingleStringSettings = new Dictionary<ClientAppPrivateLabelSettingType, string>() });
            router.Add("Base", "GetBrandSettings", call => catalogue.Nodes.Where(n => n.ParentId == 0).Select(b => new BrandSettings { Brand = b.Brand,
                SingleStringSettings = b.Values.Where(v => !char.IsDigit(v.Key[0]) && System.Enum.TryParse<BrandSettingType>(v.Key, out _)).ToDictionary(v => System.Enum.Parse<BrandSettingType>(v.Key), v => v.Value) }).ToList());
            router.Add("Base", "GetAnalyticsSettings", call => new AnalyticsSettings());
            router.Add("Base", "GetUserSubscriptionInfo", call =>
            {
                lock (state)
                {
                    var user = state.RequireUser(call);
                    return new McUserSubscriptionInfo { UserInfo = ServerState.Copy(user.Info), SubscriptionInfo = new McSubscriptionInfo { McProductInfos = new List<ZalveRoProductSubscriptionInfo>() } };
                }
            });
            // Nothing can be paid here, so no purchase goes through.
            router.Add("Base", "CreateSubscriptionProduct", call =>
            {
                lock (state)
                {
                    state.RequireUser(call);
                    throw ServerState.NotAuthorized(UserOperationResult.NoValidSubscription, call, "No payment can be taken, so no subscription is sold.");
                }
            });
        }

        private static BeginWebSessionResponse BeginWebSession(ServerState state, BeginWebSession request)
        {
            lock (state)
            {
                var session = new Session { Token = ServerState.NewToken(), StartedUtc = DateTime.UtcNow, Begun = request };
                state.Sessions.Add(session.Token, session);

                var response = new BeginWebSessionResponse
                {
                    SessionToken = session.Token,
                    MachineAuthenticationLevel = MachineAuthenticationLevel.IsAuthenticatedRecognizedMachine,
                    // Subscriptions are always in force here; the request's test override is not obeyed.
                    EnableSubscriptions = true,
                    UserInformationByTokenOpt = new Dictionary<string, IUserInfo>()
                };
                if (string.IsNullOrEmpty(request.MachineTokenOpt) || !state.MachineTokens.Contains(request.MachineTokenOpt))
                {
                    response.NewMachineToken = ServerState.NewToken();
                    response.MachineAuthenticationLevel = MachineAuthenticationLevel.IsAuthenticatedNewMachine;
                    state.MachineTokens.Add(response.NewMachineToken);
                }
                foreach (var token in request.UserTokensOpt ?? new List<string>())
                {
                    var user = state.FindByToken(token);
                    if (user == null)
                        continue;
                    var info = ServerState.Copy(user.Info);
                    info.KeepMeSignedInOnThisMachine = user.Tokens[token];
                    response.UserInformationByTokenOpt[token] = info;
                }
                return response;
            }
        }

        private static bool EndSession(ServerState state, Call call)
        {
            lock (state)
            {
                Session session;
                if (call.SessionToken == null || !state.Sessions.TryGetValue(call.SessionToken, out session) || session.EndedUtc != null)
                    throw ServerState.SessionFault(MiviNorWebSessionException.Reason.ATTEMPT_TO_END_INVALID_SESSION, "There is no web session in progress to end.");
                session.EndedUtc = DateTime.UtcNow;
                return true;
            }
        }

        /// <summary>Ends every session of the signed-in user and forgets the user's tokens, so other machines are signed out too.</summary>
        private static bool SignOutUserAndEndSession(ServerState state, Call call)
        {
            lock (state)
            {
                var session = state.RequireSession(call);
                if (session.User != null)
                {
                    foreach (var other in state.Sessions.Values.Where(s => s.User == session.User && s.EndedUtc == null))
                        other.EndedUtc = DateTime.UtcNow;
                    session.User.Tokens.Clear();
                }
                session.EndedUtc = DateTime.UtcNow;
                return true;
            }
        }

        private static AuthenticatedUser CreateUser(ServerState state, Catalogue catalogue, Call call, CreateUser request)
        {
            if (request.UserInformation == null)
                throw ServiceFault.Argument("UserInformation", "The new user's information is missing.");
            lock (state)
            {
                var session = state.RequireSession(call);
                var info = ServerState.Copy((UserInfo)request.UserInformation);
                UserAccount account;
                if (info.UserType == UserType.Guest)
                {
                    account = state.AddUser(info);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(info.EmailAddress))
                        return Failed(UserOperationResult.EmptyEmail);
                    if (state.FindByEmail(info.EmailAddress) != null)
                        return Failed(UserOperationResult.DuplicateEmail);
                    if (string.IsNullOrEmpty(request.UserPassword))
                        return Failed(UserOperationResult.PasswordTooShort);

                    info.EmailAddress = info.EmailAddress.Trim();
                    info.UserName = string.IsNullOrWhiteSpace(info.UserName) ? info.EmailAddress : info.UserName;
                    info.DisplayName = string.Join(" ", new[] { info.FirstName, info.LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
                    info.UserType = UserType.Registered;
                    // A guest signing up keeps its id (and so what it did as a guest).
                    account = state.Users.FirstOrDefault(u => u.Info.Id == info.Id && u.Info.UserType == UserType.Guest);
                    if (account != null)
                        account.Info = info;
                    else
                        account = state.AddUser(info);
                    account.SetPassword(request.UserPassword);
                    NotificationMessageService.Send(state, account, NotificationType.Welcome, new NotificationText("Welcome, " + info.FirstName + "! "),
                        new HperlinkNotificationText(NotificationMessageHyperlinkEventType.GoToTutorials, "Watch the tutorials"));
                }
                // The client takes a guest as signed in on AuthenticationOK, a new account on Success.
                return SignIn(session, account, catalogue.Brands, UserAuthenticationLevel.PasswordWasEntered,
                    info.RememberMeOnThisMachine, info.KeepMeSignedInOnThisMachine,
                    info.UserType == UserType.Guest ? UserOperationResult.AuthenticationOK : UserOperationResult.Success);
            }
        }

        private static AuthenticatedUser AuthenticateUser(ServerState state, Catalogue catalogue, Call call, AuthenticateUser request)
        {
            lock (state)
            {
                var session = state.RequireSession(call);
                UserAccount account;
                UserAuthenticationLevel level;
                if (!string.IsNullOrEmpty(request.UserTokenOpt))
                {
                    account = state.FindByToken(request.UserTokenOpt);
                    if (account == null)
                        return Failed(UserOperationResult.NoUserFound);
                    level = UserAuthenticationLevel.KeptMeSignedIn;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(request.EmailAddressOpt))
                        return Failed(UserOperationResult.EmptyEmail);
                    account = state.FindByEmail(request.EmailAddressOpt);
                    if (account == null)
                        return Failed(UserOperationResult.NoUserFound);
                    if (!account.PasswordMatches(request.PasswordOpt))
                        return Failed(UserOperationResult.WrongPassword);
                    level = UserAuthenticationLevel.PasswordWasEntered;
                }
                return SignIn(session, account, catalogue.Brands, level,
                    request.RememberMeOnThisMachine, request.KeepMeSignedInOnThisMachine, UserOperationResult.AuthenticationOK);
            }
        }

        private static AuthenticatedUser SignIn(Session session, UserAccount account, List<MiviNor.Enumerations.Enum.Brand> brands,
            UserAuthenticationLevel level, bool rememberMe, bool keepMeSignedIn, UserOperationResult result)
        {
            session.User = account;
            account.Info.LastLoginOnThisMachineUtc = DateTime.UtcNow;
            var info = ServerState.Copy(account.Info);
            info.RememberMeOnThisMachine = rememberMe;
            info.KeepMeSignedInOnThisMachine = keepMeSignedIn;
            var reply = new AuthenticatedUser
            {
                UserOperationResult = result,
                UserInformation = info,
                UserAuthenticationLevel = level,
                SessionBrands = brands,
                EnableSubscriptionsForSession = true,
                SessionIsDegraded_NoValidSubscription = !account.Subscribed
            };
            if (rememberMe || keepMeSignedIn)
            {
                reply.NewUserToken = ServerState.NewToken();
                account.Tokens[reply.NewUserToken] = keepMeSignedIn;
            }
            return reply;
        }

        private static AuthenticatedUser Failed(UserOperationResult result)
        {
            return new AuthenticatedUser { UserOperationResult = result, UserAuthenticationLevel = UserAuthenticationLevel.NotAuthenticated };
        }

        /// <summary>No mail leaves this machine: the request is kept in ServerState.PasswordResets; an unknown address fails.</summary>
        private static UserOperation ResetUserPassword(ServerState state, string emailAddress)
        {
            lock (state)
            {
                if (state.FindByEmail(emailAddress) == null)
                    return new UserOperation { UserOperationResult = UserOperationResult.Failed };
                state.PasswordResets.Add(emailAddress.Trim());
                return new UserOperation { UserOperationResult = UserOperationResult.Success };
            }
        }

        private static UserOperation ChangeUserPassword(ServerState state, Call call, PasswordChange request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                if (!user.PasswordMatches(request.CurrentPassword))
                    return new UserOperation { UserOperationResult = UserOperationResult.InvalidValue };
                if (string.IsNullOrEmpty(request.NewPassword))
                    return new UserOperation { UserOperationResult = UserOperationResult.PasswordTooShort };
                user.SetPassword(request.NewPassword);
                return new UserOperation { UserOperationResult = UserOperationResult.Success };
            }
        }

        private static UserOperation ChangeUserEmailAddress(ServerState state, Call call, EmailAddressChange request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                var result = !user.PasswordMatches(request.Password) ? UserOperationResult.WrongPassword
                    : string.IsNullOrWhiteSpace(request.NewEmailAddress) ? UserOperationResult.EmptyEmail
                    : state.FindByEmail(request.NewEmailAddress) != null ? UserOperationResult.DuplicateEmail
                    : UserOperationResult.Success;
                if (result == UserOperationResult.Success)
                {
                    user.Info.EmailAddress = request.NewEmailAddress.Trim();
                    if (user.Info.UserName == null || user.Info.UserName.Contains("@"))
                        user.Info.UserName = user.Info.EmailAddress;
                }
                return new UserOperation { UserOperationResult = result };
            }
        }

        /// <summary>The profile fields of the user's own information; the id, type and e-mail address stay the server's.</summary>
        private static bool UpdateUserInfo(ServerState state, Call call, UserInfo info)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                var kept = user.Info;
                user.Info = ServerState.Copy(info);
                user.Info.Id = kept.Id;
                user.Info.UserType = kept.UserType;
                user.Info.EmailAddress = kept.EmailAddress;
                user.Info.UserName = kept.UserName;
                user.Info.DisplayName = string.Join(" ", new[] { info.FirstName, info.LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
                return true;
            }
        }

        private static UserOperation AddCurrentUserContact(ServerState state, Call call, string emailAddress)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                if (string.IsNullOrWhiteSpace(emailAddress))
                    return new UserOperation { UserOperationResult = UserOperationResult.EmptyEmail };
                if (user.Contacts.Any(c => string.Equals(c.EmailAddress, emailAddress.Trim(), StringComparison.OrdinalIgnoreCase)))
                    return new UserOperation { UserOperationResult = UserOperationResult.DuplicateEmail };
                user.Contacts.Add(new ContactInfo
                {
                    ContactId = state.Users.SelectMany(u => u.Contacts).Select(c => c.ContactId).DefaultIfEmpty(0).Max() + 1,
                    EmailAddress = emailAddress.Trim(),
                    IsRegistered = state.FindByEmail(emailAddress) != null
                });
                return new UserOperation { UserOperationResult = UserOperationResult.Success };
            }
        }

        private static bool UpdateUserPreferences(ServerState state, Call call, UpdateUserPreferences request)
        {
            if (request.Preferences == null)
                throw ServiceFault.Argument("Preferences", "No preference is given.");
            lock (state)
            {
                var preferences = ServerState.Copy(state.RequireUser(call).Preferences);
                foreach (var preference in request.Preferences)
                {
                    if (!Apply(preferences, preference.Key, preference.Value))
                        throw ServiceFault.Argument(preference.Key.ToString(), "'" + preference.Value + "' is not a valid " + preference.Key + ".");
                }
                state.RequireUser(call).Preferences = preferences;
                return true;
            }
        }

        private static bool Apply(UserPreferences preferences, PreferenceType type, string value)
        {
            Units unit;
            double number;
            long id;
            switch (type)
            {
                case PreferenceType.BaseUnitPreference:
                case PreferenceType.FilterUnitPreference:
                    if (!Enum.TryParse(value, out unit) || !Enum.IsDefined(typeof(Units), unit))
                        return false;
                    if (type == PreferenceType.BaseUnitPreference)
                        preferences.BaseUnit = unit;
                    else
                        preferences.FilterUnit = unit;
                    return true;
                case PreferenceType.RankingWeightOfMaterialRemovalRate:
                case PreferenceType.RankingWeightOfListPrice:
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < 0)
                        return false;
                    if (type == PreferenceType.RankingWeightOfMaterialRemovalRate)
                        preferences.RankingWeightOfMaterialRemovalRate = number;
                    else
                        preferences.RankingWeightOfListPrice = number;
                    return true;
                case PreferenceType.PreferredExportJobSettingsId:
                    if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) || id < 0)
                        return false;
                    preferences.PreferredExportJobSettingsId = id;
                    return true;
                default:
                    return false;
            }
        }
    }
}
