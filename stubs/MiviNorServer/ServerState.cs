// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// what the client has sent (sessions, machines, users, their sign-in tokens and preferences), kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using MiviNor.Common.Core.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContracts.User;

namespace MiviNorServer
{
    public class Session
    {
        public string Token;
        public DateTime StartedUtc;
        public DateTime? EndedUtc;
        public BeginWebSession Begun;
        public UserAccount User;
    }

    public class UserAccount
    {
        public UserInfo Info;
        public UserPreferences Preferences = new UserPreferences();
        public List<ContactInfo> Contacts = new List<ContactInfo>();
        /// <summary>User token -> KeepMeSignedInOnThisMachine given when it was issued.</summary>
        public Dictionary<string, bool> Tokens = new Dictionary<string, bool>();
        /// <summary>Nothing is ever paid here; only ServerState.GrantSubscription (a test's in-process call) sets it.</summary>
        public bool Subscribed;
        /// <summary>The purchasing accounts the user saved; none is ever validated here.</summary>
        public MiviNor.DataContracts.PurchasingAccount.PurchasingAccounts PurchasingAccounts = new MiviNor.DataContracts.PurchasingAccount.PurchasingAccounts
        {
            JaldetiaUserAccounts = new List<MiviNor.DataContractsInterface.PurchasingAccount.IJaldetiaUserAccountInfo>(),
            JaldetiaCustomerAccounts = new List<MiviNor.DataContractsInterface.PurchasingAccount.IJaldetiaCustomerAccountInfo>(),
            DistributorAccounts = new List<MiviNor.DataContractsInterface.PurchasingAccount.IDistributorAccountInfo>()
        };
        /// <summary>Names of the user's purchasing accounts taken as valid; only ServerState.ValidatePurchasingAccount (a test's call) adds one.</summary>
        public HashSet<string> ValidPurchasingAccounts = new HashSet<string>();
        /// <summary>What the job screens save besides the jobs: the job list's folders and NC machines (with the job each machine is linked to).</summary>
        public List<MiviNor.DataContracts.FolderOrganization.FolderInfo> JobFolders = new List<MiviNor.DataContracts.FolderOrganization.FolderInfo>();
        /// <summary>The folders of the user's tool libraries, by the location the client names (MyTools, MyWorkholdings).</summary>
        public Dictionary<MiviNor.Enumerations.Shop.FolderLocationType, List<MiviNor.DataContracts.FolderOrganization.FolderInfo>> LibraryFolders =
            new Dictionary<MiviNor.Enumerations.Shop.FolderLocationType, List<MiviNor.DataContracts.FolderOrganization.FolderInfo>>();
        public List<MiviNor.DataContracts.NcMachine.UserNcMachineData> Machines = new List<MiviNor.DataContracts.NcMachine.UserNcMachineData>();
        public Dictionary<long, long> MachineOfJob = new Dictionary<long, long>();
        public List<UserNotificationMessage> Messages = new List<UserNotificationMessage>();
        public List<MiviNor.DataContracts.InventoryServices.InventoryInfo> Inventories = new List<MiviNor.DataContracts.InventoryServices.InventoryInfo>();
        public List<MiviNor.DataContracts.InventoryServices.InventoryItemInfo> InventoryItems = new List<MiviNor.DataContracts.InventoryServices.InventoryItemInfo>();
        /// <summary>The workgroup the user made by inviting someone or joined by accepting an invitation; null while in none.</summary>
        public MiviNor.DataContracts.WorkgroupInfo Workgroup;
        /// <summary>The server tasks the user queued (job exports), and when the user last exported with each export setting.</summary>
        public List<TaskInformation> Tasks = new List<TaskInformation>();
        public Dictionary<long, DateTime> ExportSettingsUsedUtc = new Dictionary<long, DateTime>();
        private byte[] _salt;
        private byte[] _passwordHash;

        public void SetPassword(string password)
        {
            _salt = RandomNumberGenerator.GetBytes(16);
            _passwordHash = Hash(password, _salt);
        }

        public bool PasswordMatches(string password)
        {
            return _passwordHash != null && password != null && CryptographicOperations.FixedTimeEquals(_passwordHash, Hash(password, _salt));
        }

        private static byte[] Hash(string password, byte[] salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);
        }
    }

    /// <summary>A job a user created: what holds the user's tool assemblies.</summary>
    public class SavedJob
    {
        public JobInfo Info;
        public UserAccount Owner;
        public bool IsTemp;
        public bool Purged;
        public List<JobFeatureInfo> Features = new List<JobFeatureInfo>();
        /// <summary>Tool assembly id -> the id of the job feature it is linked to.</summary>
        public Dictionary<long, long> FeatureOfAssembly = new Dictionary<long, long>();
    }

    /// <summary>A tool assembly as the client built it: its catalogue items, their projection length changes (mm), the problems reported.</summary>
    public class SavedToolAssembly
    {
        public ToolAssemblyInfo Info;
        public long JobId;
        /// <summary>The tool library the assembly is kept in (its JobId is 0), or null for a job's assembly.</summary>
        public MiviNor.Enumerations.User.ToolLibraryType? Library;
        public UserAccount Owner;
        public bool IsTemp;
        public bool Purged;
        public List<ToolItemInfo> Items = new List<ToolItemInfo>();
        public Dictionary<long, decimal> Deltas = new Dictionary<long, decimal>();
        /// <summary>Tool item id -> the ranking inputs (and machine parameters) by name that the item was chosen with from a ranked list.</summary>
        public Dictionary<long, Dictionary<string, string>> RankingData = new Dictionary<long, Dictionary<string, string>>();
        public List<MiviNor.DataContracts.Models.ReportToolAssemblyProblemRequestContext> Problems = new List<MiviNor.DataContracts.Models.ReportToolAssemblyProblemRequestContext>();
    }

    /// <summary>A message a service sent: to whom, its subject and its attached file.</summary>
    public sealed record SentMail(string To, string Subject, byte[] Attachment);

    /// <summary>A file a user uploaded: where it was put (its publisher folder and name) and its bytes.</summary>
    public sealed record UploadedFile(UserAccount Owner, string VirtualPath, byte[] Content);

    /// <summary>Handlers lock this object while they read or change it.</summary>
    public class ServerState
    {
        public Dictionary<string, Session> Sessions { get; } = new Dictionary<string, Session>();
        public List<UserAccount> Users { get; } = new List<UserAccount>();
        public HashSet<string> MachineTokens { get; } = new HashSet<string>();
        /// <summary>The workgroup each pending invitation (by its request message's id) asks to join.</summary>
        public Dictionary<int, MiviNor.DataContracts.WorkgroupInfo> Invitations { get; } = new Dictionary<int, MiviNor.DataContracts.WorkgroupInfo>();
        /// <summary>Every user's carts (OwnedBy is the owner's e-mail address), with their items.</summary>
        public List<MiviNor.DataContracts.eCommerce.OrderInfo> Orders { get; } = new List<MiviNor.DataContracts.eCommerce.OrderInfo>();
        /// <summary>The cart of each custom tool request -> the configuration (VC data) the request carried.</summary>
        public Dictionary<long, string> CustomToolConfigurations { get; } = new Dictionary<long, string>();
        /// <summary>Tool assembly id -> the feeds-and-speeds input last saved with it.</summary>
        public Dictionary<long, MiviNor.DataContracts.FeedAndSpeed.FeedAndSpeedCalculationInput> SavedFeedsAndSpeeds { get; } = new Dictionary<long, MiviNor.DataContracts.FeedAndSpeed.FeedAndSpeedCalculationInput>();
        public List<SavedJob> Jobs { get; } = new List<SavedJob>();
        public List<SavedToolAssembly> ToolAssemblies { get; } = new List<SavedToolAssembly>();
        /// <summary>NC machine id -> the session that locked it for editing (Collaboration.svc).</summary>
        public Dictionary<long, Session> MachineLocks { get; } = new Dictionary<long, Session>();
        /// <summary>The files users uploaded (the pictures of jobs, machines and users), by document id.</summary>
        public Dictionary<int, UploadedFile> Files { get; } = new Dictionary<int, UploadedFile>();
        private long _lastId;

        /// <summary>A new id for a job, tool assembly, tool item, folder, machine or machine part.</summary>
        public long NextId()
        {
            return ++_lastId;
        }
        /// <summary>The messages the services sent (a quote file to an address); no mail leaves this machine.</summary>
        public List<SentMail> Mail { get; } = new List<SentMail>();
        /// <summary>The addresses a password reset was asked for (no mail is sent from here).</summary>
        public List<string> PasswordResets { get; } = new List<string>();

        public static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>The caller's session, or the session fault the client reacts to (begin a new session).</summary>
        public Session RequireSession(Call call)
        {
            Session session;
            if (string.IsNullOrEmpty(call.SessionToken))
                throw SessionFault(MiviNorWebSessionException.Reason.InvalidState, "No web session was begun.");
            if (!Sessions.TryGetValue(call.SessionToken, out session))
                throw SessionFault(MiviNorWebSessionException.Reason.SessionExpired, "The web session has expired.");
            if (session.EndedUtc != null)
                throw SessionFault(MiviNorWebSessionException.Reason.SessionEnded, "The web session has ended.");
            return session;
        }

        /// <summary>The user signed in on the caller's session; a fault when none is.</summary>
        public UserAccount RequireUser(Call call)
        {
            var session = RequireSession(call);
            if (session.User == null)
                throw NotAuthorized(MiviNor.Enumerations.Constants.UserOperationResult.UserNotAuthorized, call, "No user is signed in on this session.");
            return session.User;
        }

        public static ServiceFault SessionFault(MiviNorWebSessionException.Reason reason, string message)
        {
            return new ServiceFault(HttpStatusCode.Unauthorized,
                new MiviNorWebSessionException(message, reason, MiviNorWebSessionException.SuggestedAction.BeginNewSession), message);
        }

        public static ServiceFault NotAuthorized(MiviNor.Enumerations.Constants.UserOperationResult result, Call call, string reason)
        {
            return new ServiceFault(HttpStatusCode.Forbidden,
                new MiviNorAuthorizationException(result, call.Service, call.WebMethod, reason), reason);
        }

        public UserAccount FindByEmail(string emailAddress)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Info.EmailAddress, emailAddress?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public UserAccount FindByToken(string userToken)
        {
            return Users.FirstOrDefault(u => u.Tokens.ContainsKey(userToken));
        }

        public UserAccount AddUser(UserInfo info)
        {
            var account = new UserAccount { Info = info };
            info.Id = Users.Count == 0 ? 1 : Users.Max(u => u.Info.Id) + 1;
            Users.Add(account);
            return account;
        }

        /// <summary>
        /// Test-only: the one way a subscription is ever granted. It is a C# call on a stand-in that a
        /// test hosts in its own process; no web method reaches it.
        /// </summary>
        public void GrantSubscription(string emailAddress)
        {
            lock (this)
            {
                var user = FindByEmail(emailAddress);
                user.Subscribed = true;
                NotificationMessageService.Send(this, user, MiviNor.Enumerations.User.NotificationType.SubscriptionUpdate, new NotificationText("Your subscription is active."));
            }
        }

        /// <summary>
        /// Test-only, like GrantSubscription: the one way a purchasing account of the user's (by name) is
        /// ever taken as valid. No web method reaches it.
        /// </summary>
        public void ValidatePurchasingAccount(string emailAddress, string accountName)
        {
            lock (this)
            {
                var user = FindByEmail(emailAddress);
                user.ValidPurchasingAccounts.Add(accountName);
                foreach (var account in user.PurchasingAccounts.JaldetiaUserAccounts.Where(a => a.Name == accountName))
                    ((MiviNor.DataContracts.PurchasingAccount.JaldetiaUserAccountInfo)account).IsValid = true;
                foreach (var account in user.PurchasingAccounts.JaldetiaCustomerAccounts.Where(a => a.Name == accountName))
                    ((MiviNor.DataContracts.PurchasingAccount.JaldetiaCustomerAccountInfo)account).IsValid = true;
            }
        }

        /// <summary>The feeds-and-speeds input saved with an assembly, saved with its copy too (under the copy's id).</summary>
        public void CopyFeedsAndSpeeds(long assemblyId, long copyId)
        {
            if (SavedFeedsAndSpeeds.TryGetValue(assemblyId, out var input))
            {
                var kept = Copy(input);
                kept.ToolAssemblyId = copyId;
                SavedFeedsAndSpeeds[copyId] = kept;
            }
        }

        /// <summary>A deep copy through the contract's own serializer (of the value's own type: a derived contract too), so replies never share state.</summary>
        public static T Copy<T>(T value)
        {
            var serializer = new DataContractSerializer(value?.GetType() ?? typeof(T));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, value);
                ms.Position = 0;
                return (T)serializer.ReadObject(ms);
            }
        }
    }
}
