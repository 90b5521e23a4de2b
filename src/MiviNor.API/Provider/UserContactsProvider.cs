namespace MiviNor.API.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using MiviNor.Client.ServicesInterface.ClientAppIdentity;
    using MiviNor.Client.ServicesInterface.RemoteWrapper;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.Common.Core;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.User;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Interface.Provider;
    using MiviNor.Client.ServicesInterface.Remote;

    /// <summary>
    /// A class desinged to encapsulate all activity related to data for Users.
    /// </summary>
    public class UserContactsProvider : IUserContactsProvider
    {
        /// <summary>
        /// The timeout for the task waiting
        /// </summary>
        private const int TaskWaitingTimeout = 5 * 1000;

        /// <summary>
        /// instance of the base service client wrapper
        /// </summary>
        private readonly IBaseServiceClientWrapper _baseServiceClientWrapper;

        /// <summary>
        /// object to hold all the tasks and encapsulate the dispatching of contacts service calls
        /// </summary>
        private readonly List<Task> _tasks = new List<Task>();

        /// <summary>
        /// instance of the workgroup service client
        /// </summary>
        private readonly IWorkgroupServiceClient _workgroupServiceClient;
        
        /// <summary>
        /// The application settings for making service calls.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// the user contacts information
        /// </summary>
        private List<string> _userContactsAll;

        /// <summary>
        /// The user contact excluding workgrpup list
        /// </summary>
        private List<string> _userContactsExcludeWorkgroupContactsList;

        /// <summary>
        /// list of contacts for the current user
        /// </summary>
        private List<IContactInfo> _userContacts;

        /// <summary>
        /// list of workgroup email addresses for the current user
        /// </summary>
        private List<string> _userWorkgroupContacts;

        /// <summary>
        /// gets a task object for retrieving current user contacts
        /// </summary>
        private Task _getCurrentUserContactsTask;

        /// <summary>
        /// gets a task object for workgroup contacts
        /// </summary>
        private Task _getWorkgroupContactsTask;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserContactsProvider" /> class.
        /// </summary>
        /// <param name="baseServiceClientWrapper">The base service client wrapper.</param>
        /// <param name="workgroupServiceClient">The workgroup service client.</param>
        /// <param name="applicationSettings">The application settings for making service calls.</param>
        public UserContactsProvider(IBaseServiceClientWrapper baseServiceClientWrapper, IWorkgroupServiceClient workgroupServiceClient, IApplicationSettings applicationSettings)
        {
            // The background tasks do not exist until StartRetrievingContactsTasks runs; before
            // that, the contact properties throw on their null task fields.
            _baseServiceClientWrapper = baseServiceClientWrapper;
            _workgroupServiceClient = workgroupServiceClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Gets the user contacts for the current user.
        /// </summary>
        /// <value>
        /// The user contacts for the current user.
        /// </value>
        public List<IContactInfo> UserContacts
        {
            get
            {
                // The wait gives up after five seconds without throwing, so a slow call returns
                // whatever list is currently held, which may be null.
                _getCurrentUserContactsTask.Wait(TaskWaitingTimeout);
                return _userContacts;
            }
        }

        /// <summary>
        /// Gets the workgroup contacts for the current user.
        /// </summary>
        /// <value>
        /// The user workgroup contacts for the current user.
        /// </value>
        public List<string> UserWorkgroupContacts
        {
            get
            {
                // Same five second limit as UserContacts; after a timeout the previous value or
                // null is returned.
                _getWorkgroupContactsTask.Wait(TaskWaitingTimeout);

                return _userWorkgroupContacts;
            }
        }

        /// <summary>
        /// Gets the user contacts all.
        /// </summary>
        /// <value>
        /// The user contacts all.
        /// </value>
        public List<string> UserContactsAll
        {
            get
            {
                // Wait for all the tasks to finish or for a timeout
                Task.WaitAll(_tasks.ToArray(), TaskWaitingTimeout);

                _userContactsAll = new List<string>();
                // SelectOpt is used on the contact list, while a workgroup list that is still null
                // is replaced by an empty list before AddRange.
                _userContactsAll.AddRange(_userContacts.SelectOpt(c => c.EmailAddress));
                _userContactsAll.AddRange(_userWorkgroupContacts ?? new List<string>());

                IClientAppIdentity clientAppIdentity = ApplicationObjectsProvider.Instance.Get<IClientAppIdentity>();

                // The support address is added only for private labels that pass IsMcApp.
                if (clientAppIdentity.PrivateLabel.IsMcApp())
                {
                    _userContactsAll.Add(clientAppIdentity.SupportEmailAddress);
                }

                // Distinct compares case-sensitively here, unlike the case-insensitive exclusion
                // in UserContactsExcludeWorkgroupContactsList.
                return _userContactsAll.Distinct().ToList();
            }
        }

        /// <summary>
        /// Gets the user contact excluding workgroup contacts list.
        /// </summary>
        /// <value>
        /// The user contact excluding workgrpup list.
        /// </value>
        public List<string> UserContactsExcludeWorkgroupContactsList
        {
            get
            {
                // Wait for all the tasks to finish or for a timeout
                Task.WaitAll(_tasks.ToArray(), TaskWaitingTimeout);

                _userContactsExcludeWorkgroupContactsList = new List<string>();
                // This assignment replaces the empty list created on the line above.
                _userContactsExcludeWorkgroupContactsList = _userContacts.SelectOpt(c => c.EmailAddress).ToList();
                _userContactsExcludeWorkgroupContactsList.RemoveAll(e => _userWorkgroupContacts.ContainsIgnoreCaseOpt(e));

                return _userContactsExcludeWorkgroupContactsList;
            }
        }

        /// <summary>
        /// Tries to add current user contact and refresh if needed.
        /// </summary>
        /// <param name="emailAddresses">The email addresses.</param>
        public void TryAddCurrentUserContactAndRefreshIfNeeded(IEnumerable<string> emailAddresses)
        {
            bool needRefreshContacts = false;

            if (emailAddresses != null)
            {
                emailAddresses.ToList().ForEach(email =>
                {
                    // Each read of UserContacts can wait up to five seconds for the background
                    // load, and it returns the list as it was before any adds in this loop.
                    Boolean userExists = UserContacts.AnyOpt(c => string.Equals(c.EmailAddress, email, StringComparison.InvariantCultureIgnoreCase));

                    if (userExists)
                    {
                        return;
                    }

                    // Fifty is the contact limit; since the list is not refreshed inside the loop,
                    // several new addresses can be added even when the count is near fifty.
                    var isMaximumContactsReached = UserContacts?.Count >= 50;

                    if (isMaximumContactsReached)
                    {
                        return;
                    }

                    var operationReceipt = AddCurrentUserContact(email);

                    if (operationReceipt.UserOperationResult == UserOperationResult.RequestSucceeded)
                    {
                        needRefreshContacts = true;
                    }
                });
            }

            // The list is reloaded once, synchronously, after all adds, and only if at least one
            // add succeeded.
            if (needRefreshContacts)
            {
                RefreshCurrentUserContacts();
            }
        }

        /// <summary>
        /// Adds a new current user contact.
        /// </summary>
        /// <param name="contactEmailAddress">The email address of the user to add to the contact list for the current user.</param>
        /// <returns>An object indicating success or failure.</returns>
        public IUserOperation AddCurrentUserContact(string contactEmailAddress)
        {
            return _baseServiceClientWrapper.AddCurrentUserContact(contactEmailAddress);
        }

        /// <summary>
        /// Deletes an existing current user contact.
        /// </summary>
        /// <param name="contactId">Database Id of the contact to delete.</param>
        /// <returns>An object indicating success or failure.</returns>
        public IUserOperation DeleteCurrentUserContact(long contactId)
        {
            return _baseServiceClientWrapper.DeleteCurrentUserContact(contactId);
        }

        /// <summary>
        /// Refresh the user contacts information
        /// </summary>
        public void RefreshCurrentUserContacts()
        {
            // This runs on the caller's thread and replaces the list reference, and it may overlap
            // with the background task started for the same purpose.
            _userContacts = GetCurrentUserContacts();
        }

        /// <summary>
        /// Refresh the user workgroup information
        /// </summary>
        public void RefreshCurrentUserWorkgroupContacts()
        {
            _userWorkgroupContacts = GetCurrentUserWorkgroupContacts();
        }

        /// <summary>
        /// starts retrieving contact tasks
        /// </summary>
        public void StartRetrievingContactsTasks()
        {
            // Clearing the list drops the old tasks without waiting for them, and they can still
            // write to the fields after the new tasks start.
            _tasks.Clear();

            // The two tasks are created cold so both fields are set before either task starts, and
            // the property getters never see a mismatched pair.
            _getCurrentUserContactsTask = new Task(RefreshCurrentUserContacts);
            _getWorkgroupContactsTask = new Task(RefreshCurrentUserWorkgroupContacts);

            // Dispatch the tasks and store
            _getCurrentUserContactsTask.Start();
            _getWorkgroupContactsTask.Start();

            // Add the tasks to the list of tasks
            _tasks.Add(_getCurrentUserContactsTask);
            _tasks.Add(_getWorkgroupContactsTask);
        }

        /// <summary>
        /// Gets the current user contacts.
        /// </summary>
        /// <returns>The logged-in user's contacts.</returns>
        private List<IContactInfo> GetCurrentUserContacts()
        {
            // A null service result becomes an empty list, so this provider never stores null
            // after a completed load.
            return _baseServiceClientWrapper.GetCurrentUserContacts()?.ToList() ?? new List<IContactInfo>();
        }

        /// <summary>
        /// Gets the current user workgroup contacts.
        /// </summary>
        /// <returns>The workgroup contacts for logged-in users workgroup.</returns>
        private List<string> GetCurrentUserWorkgroupContacts()
        {
            var workgroupResult = _workgroupServiceClient.GetCurrentUserWorkgroup(_applicationSettings);

            // Any result other than success, including a null result, yields an empty list; the
            // member list itself is not checked for null.
            return workgroupResult?.WorkgroupOperationResult == WorkgroupOperationResult.RequestSucceeded
                ? workgroupResult.WorkgroupInfo.Members.Select(m => m.EmailAddress).ToList()
                : new List<string>();
        }
    }
}
