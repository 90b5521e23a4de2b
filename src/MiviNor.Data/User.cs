/*
 * Holds the signed-in user's state and passes job, tool library, purchasing account, invite and
 * machine operations to the managers and data provider given at construction. Two lazy caches sit
 * in front of server calls. The job list is loaded on the first read of JobsInformation or Jobs;
 * ClearCachedJobs drops it and RefreshJobs reloads it. The machine list is loaded on the first
 * call to GetMachines. Single-job edits that succeed patch the cached list in place, while bulk
 * deletes and template copies drop the cache so the next read reloads it. Changing CurrentJob
 * raises a property-changed event, and the collection and shop pointers are built on first use.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Data.eCommerce;
using MiviNor.Data.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data
{
    /// <summary>
    /// The signed-in user. Job, tool library, order and invite work is handed to the managers it
    /// is built with; machines and purchasing accounts go through the data provider.
    /// </summary>
    public class User : NavigationPointer, IUser
    {
        /// <summary>
        /// Key passed to RaisePropertyChanged whenever CurrentJob takes a different value, so
        /// listeners compare against this string.
        /// </summary>
        public static string CurrentJobName = "CurrentJob";
        public static string EditingMachines = "EditingMachines";

        private readonly IJobManager _jobManager;
        private readonly IToolAssemblyManager _toolAssemblyManager;
        private readonly IUserManager _userManager;
        private readonly IOrderManager _orderManager;
        /// <summary>
        /// Filled once in the constructor and only read afterwards; CanImpersonate searches it.
        /// </summary>
        private readonly List<IUserPrivilege> _privileges;

        private IJob _currentJob;
        /// <summary>
        /// Null means the job list has not been loaded yet, or was dropped by ClearCachedJobs; the
        /// JobsInformation getter fills it again on the next read.
        /// </summary>
        private IJobsInformationExtended _jobsInformation;
        /// <summary>
        /// Null means the machines have not been loaded yet; RefreshNcMachines never leaves it
        /// null, so the load runs once until the next explicit refresh.
        /// </summary>
        private List<INcMachine> _machines;
        private INcMachineCollection _machineCollectionPointer;
        private IJobCollection _jobCollectionPointer;
        private IMyShop _myShopPointer;
        private IUserECommerce _userECommerce;

        public User(IUserInfo info, IJobManager jobManager, IToolAssemblyManager toolAssemblyManager, IDataProvider dataProvider,
            IUserPreferences preferences, IUserManager userManager, IOrderManager orderManager, int? workgroupId,
            UserOperationResult userRegistrationStatus, IEnumerable<IUserPrivilege> privileges, ZalveRoUserSubscriptionInfo userSubscriptionInfo)
        {
            Info = info;
            _jobManager = jobManager;
            _toolAssemblyManager = toolAssemblyManager;
            DataProvider = dataProvider;
            Preferences = preferences;
            _userManager = userManager;
            _orderManager = orderManager;
            WorkgroupId = workgroupId;
            UserRegistrationStatus = userRegistrationStatus;
            // A null privilege sequence becomes an empty list, so CanImpersonate gives false
            // instead of throwing. ToList also takes a snapshot, so later changes to the caller's
            // sequence are not seen.
            _privileges = privileges?.ToList() ?? new List<IUserPrivilege>();
            UserSubscriptionInfo = userSubscriptionInfo;
            // Starts true, and the setter is protected, so only a derived class can withdraw job
            // access; IsGuest keeps its default of false here.
            HasAccessToJobs = true;
            CurrentNavigationHistory = new NavigationHistory(this);
        }

        #region Properties

        public string PartnerName { get; set; }
        public IUserInfo Info { get; protected set; }
        public int? WorkgroupId { get; set; }
        public ZalveRoUserSubscriptionInfo UserSubscriptionInfo { get; }

        public bool IsUserSubscribed
        {
            // Any null along the chain gives false. For example, three product infos with only one
            // active give true, and an empty product list gives false.
            get { return UserSubscriptionInfo?.SubscriptionInfo?.McProductInfos?.Any(p => p.IsActive) ?? false; }
        }

        public bool CanImpersonate
        {
            // True as soon as one privilege carries the Impersonate id; with no privileges it is
            // false.
            get { return _privileges.Any(p => p.PrivilegeId == PrivilegeId.Impersonate); }
        }

        public UserOperationResult UserRegistrationStatus { get; }
        public IUserPreferences Preferences { get; set; }
        public bool IsGuest { get; protected set; }
        public bool HasAccessToJobs { get; protected set; }
        public IDataProvider DataProvider { get; }
        public bool IsRefreshMyToolLibraryNeeded { get; set; }

        /// <summary>
        /// Loaded on first read and kept until ClearCachedJobs or RefreshJobs.
        /// </summary>
        public IJobsInformationExtended JobsInformation
        {
            // The first read asks the job manager for the list, passing whatever CurrentJob is at
            // that moment; later reads return the same object without another call. If the manager
            // returns null, each read calls it again.
            get { return _jobsInformation ?? (_jobsInformation = _jobManager.GetUsersJobs(this, CurrentJob)); }
        }

        public IList<IJob> Jobs
        {
            // Reading this triggers the job load through JobsInformation when nothing is cached.
            get { return JobsInformation.JobInfos; }
        }

        public IJob CurrentJob
        {
            get { return _currentJob; }
            set
            {
                // Interface operands compare by reference, so assigning the same job object again
                // raises no event.
                if (_currentJob == value) return;

                var oldValue = _currentJob;
                _currentJob = value;
                // The event carries both the old and the new job; the field is updated first, so
                // handlers that read CurrentJob see the new value.
                RaisePropertyChanged(CurrentJobName, oldValue, value);
            }
        }

        public IToolLibraryInfoExt MyToolsInfo
        {
            // Not cached: each read asks the tool assembly manager again, as does
            // MyWorkholdingsInfo.
            get { return _toolAssemblyManager.GetMyToolsInfo(this); }
        }

        public IToolLibraryInfoExt MyWorkholdingsInfo
        {
            get { return _toolAssemblyManager.GetMyWorkholdingsInfo(this); }
        }

        public IList<IPurchasingAccountInfoExt> PurchasingAccounts
        {
            // Each read goes to the e-commerce provider; nothing is kept on the user.
            get { return DataProvider.ECommerceDataProvider.GetPurchasingAccounts(); }
        }

        public IList<PurchasingAccountType> PurchasingAccountTypes
        {
            get { return DataProvider.ECommerceDataProvider.GetPurchasingAccountTypes(); }
        }

        public IUserECommerce UserECommerce
        {
            // Built on first read with this user and the order manager, then reused for the life
            // of the user.
            get { return _userECommerce ?? (_userECommerce = new UserECommerce(this, _orderManager)); }
        }

        public INcMachineCollection MachineCollectionPointer
        {
            // Created on first use and reused, so every machine navigation call works on the same
            // collection instance.
            get { return _machineCollectionPointer ?? (_machineCollectionPointer = new NcMachineCollection(null)); }
        }

        public IJobCollection JobCollectionPointer
        {
            get { return _jobCollectionPointer ?? (_jobCollectionPointer = new JobCollection()); }
        }

        public IMyShop MyShopPointer
        {
            get { return _myShopPointer ?? (_myShopPointer = new MyShop()); }
        }

        #endregion

        #region INavigationPointer

        public override bool IsRootPage => true;

        /// <summary>
        /// The display text is the localized label for the account page, not any part of the user's
        /// name.
        /// </summary>
        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.MyAccount);
        }

        public void StartEditing()
        {
            // ResetPointer runs first so that the pointer is left on this user afterwards.
            ResetPointer();
            Pointer = this;
        }

        public void StartJobManagement()
        {
            JobCollectionPointer.StartJobManagement();
        }

        public void StartMachines()
        {
            MachineCollectionPointer.StartEditing();
        }

        public void StartMachineEdition(INcMachineExt machineExt)
        {
            MachineCollectionPointer.StartEditingMachine(machineExt);
        }

        #endregion

        #region Purchasing accounts

        public bool UpsertPurchasingAccounts(IList<IPurchasingAccountInfoExt> purchasingAccounts)
        {
            // The provider's return value itself is dropped; the only test for success is that it
            // is not null.
            return DataProvider.ECommerceDataProvider.UpsertPurchasingAccounts(purchasingAccounts) != null;
        }

        public bool DeletePurchasingAccount(IPurchasingAccountInfoExt purchasingAccountInfoExt)
        {
            return DataProvider.ECommerceDataProvider.DeletePurchasingAccount(purchasingAccountInfoExt);
        }

        #endregion

        #region Jobs

        /// <summary>
        /// A saved job goes to the front of the loaded list (newest first); a temp job stays out of it.
        /// </summary>
        public IJob AddJob(IJobInfoExtended jobInfoExtended, bool markJobAsTemp = false)
        {
            var job = _jobManager.AddJobToUser(this, jobInfoExtended, markJobAsTemp);
            // The job is only put into the cache when the cache is already loaded. If it is not
            // loaded, the next read fetches a list that already holds the job. Inserting at index
            // 0 keeps the newest job first.
            if (job != null && !markJobAsTemp && _jobsInformation != null)
            {
                Jobs.Insert(0, job);
            }
            return job;
        }

        public ICollaborationServiceResult DeleteJob(IJobInfoExtended jobInfoExtended)
        {
            var result = _jobManager.DeleteJobFromUser(jobInfoExtended);
            // A null result or any other outcome leaves the cache as it is.
            if (result?.CollaborationOperationResult == CollaborationOperationResult.Success)
            {
                RemoveCachedJob(jobInfoExtended.Id);
            }
            return result;
        }

        public List<ICollaborationServiceResult> DeleteMultipleJobs(List<IJobInfoExtended> jobsListToDelete)
        {
            var result = _jobManager.DeleteMultipleJobs(jobsListToDelete);
            // The cache is dropped whatever the individual results are, so some jobs may have been
            // deleted and others not; the next read reloads the true list.
            ClearCachedJobs();
            return result;
        }

        public IJob RecoverJob(IJobInfoExtended jobInfoExtended)
        {
            // On failure nothing is reloaded and the caller gets null.
            if (!_jobManager.RecoverJobForUser(jobInfoExtended))
            {
                return null;
            }

            RefreshJobs();
            // The full list is reloaded before the search. SingleOrDefault throws if two loaded
            // jobs share the id, and gives null if the recovered job is not in the reloaded list.
            return Jobs.SingleOrDefault(job => job.Info.Id == jobInfoExtended.Id);
        }

        /// <summary>
        /// On success the job takes a copy of the new info, owned by this user.
        /// </summary>
        public IJob UpdateJob(IJob job, IJobInfoExtended newJobInfoExtended)
        {
            if (_jobManager.UpdateJobForUser(job, newJobInfoExtended))
            {
                // The same job object is kept and only its info is replaced; when the manager
                // reports failure the job is returned with its old info.
                job.Info = new JobInfo(newJobInfoExtended, newJobInfoExtended.Id);
            }
            return job;
        }

        public void PurgeJob(IJobInfoExtended jobInfoExtended)
        {
            // A failed purge leaves the cache untouched.
            if (_jobManager.PurgeJobFromUser(jobInfoExtended))
            {
                RemoveCachedJob(jobInfoExtended.Id);
            }
        }

        public int ChangeJobImage(IJob job, string imagePath)
        {
            return _jobManager.ChangeJobsImage(job, imagePath);
        }

        /// <summary>
        /// A job that is not among the user's jobs counts as purged.
        /// </summary>
        public bool IsPurgedJob(IJobInfoExtended jobInfoExtended)
        {
            // This loads the job list if it is not cached. All over an empty list is true, so a
            // user with no jobs sees every job as purged.
            return Jobs.All(job => job.Info.Id != jobInfoExtended.Id);
        }

        public IJob CopyJob(IJob job)
        {
            long newJobId = _jobManager.CopyJobForUser(job.Info);
            // An id of zero or less is read as failure: the list is not reloaded, and the search
            // below runs over the current cache and usually finds nothing.
            if (newJobId > 0)
            {
                RefreshJobs();
            }
            return Jobs.SingleOrDefault(j => j.Info.Id == newJobId);
        }

        public List<ISendJobResult> SendJob(ISendJobRequest request)
        {
            return _jobManager.SendJobToOtherUsers(request);
        }

        public IJob AddTempJob()
        {
            return _jobManager.AddTempJobToUser(this);
        }

        public IJob CopyTemplateJobToCurrentUser(long jobId)
        {
            var job = _jobManager.CopyTemplateJobToCurrentUser(this, jobId);
            // The cache is dropped rather than patched, so the copied job appears on the next read
            // of Jobs.
            ClearCachedJobs();
            return job;
        }

        public IJob AddMyToolJobToUser()
        {
            return _jobManager.AddMyToolJobToUser(this);
        }

        public void MakeCurrentJobNull()
        {
            // Goes through the setter, so listeners are told when a job was current.
            CurrentJob = null;
        }

        /// <summary>
        /// Only a temp current job hands back its assembly and that assembly's tools source.
        /// </summary>
        public IToolAssembly ReplaceTempJobAssemblyIfNeeded(out IToolsSourceInfo activeSourceInfo)
        {
            activeSourceInfo = null;
            // Both a temp current job and a loaded assembly are required; otherwise the result and
            // the out value are both null.
            if (!(CurrentJob is ITempJob) || CurrentJob.CurrentToolAssembly == null)
            {
                return null;
            }

            activeSourceInfo = CurrentJob.CurrentToolAssembly.CurrentToolsSourceInfo;
            return CurrentJob.CurrentToolAssembly;
        }

        public void ClearCachedJobs()
        {
            _jobsInformation = null;
        }

        public void RefreshJobs()
        {
            // Unlike ClearCachedJobs, this calls the server at once, passing the current job.
            _jobsInformation = _jobManager.GetUsersJobs(this, CurrentJob);
        }

        /// <summary>
        /// The loaded job with this id, if any, takes the fresh info.
        /// </summary>
        public IJobInfoExtended RefreshJobInfo(long jobId)
        {
            // The server copy is read first; the cache is only searched when it is loaded, and
            // this method never loads it.
            var jobInfo = _jobManager.GetJobById(this, jobId)?.Info;
            var cachedJob = _jobsInformation?.JobInfos.FirstOrDefault(job => job.Info.Id == jobId);
            if (jobInfo != null && cachedJob != null)
            {
                cachedJob.Info = jobInfo;
            }
            return jobInfo;
        }

        public void RefreshCurrentJob()
        {
            if (CurrentJob == null) return;

            // If the current job is also the cached object, RefreshJobInfo has already updated it
            // and the assignment below sets the same info again. If it is not in the cache, this
            // assignment is the only update.
            var jobInfo = RefreshJobInfo(CurrentJob.Info.Id);
            if (jobInfo != null)
            {
                CurrentJob.Info = jobInfo;
            }
        }

        public bool ExpandCollapseAllFolders(bool isCollapsed)
        {
            return _jobManager.ExpandCollapseAllFolders(isCollapsed);
        }

        public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds,
            List<IToolItemInfoExtended> toolItems, IGroupedFilters groupedFilters, Units filterUnit = Units.Undefined)
        {
            // This overload takes grouped filters and a filter unit and goes to the job manager;
            // the overload below has no filters and goes to the tool assembly manager.
            return _jobManager.CreateAndSendJob(emailAddresses, userMessage, toolAssemblyIds, toolItemIds, toolItems, groupedFilters, filterUnit);
        }

        public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds,
            List<IToolItemInfoExtended> toolItemInfos)
        {
            return _toolAssemblyManager.CreateAndSendJob(emailAddresses, userMessage, toolAssemblyIds, toolItemIds, toolItemInfos);
        }

        private void RemoveCachedJob(long jobId)
        {
            // Matches by id and does nothing when the cache is not loaded or the id is absent.
            var cachedJob = _jobsInformation?.JobInfos.FirstOrDefault(job => job.Info.Id == jobId);
            if (cachedJob == null) return;

            _jobsInformation.JobInfos.Remove(cachedJob);
            // Reference comparison: if the removed job object is the current one, CurrentJob is
            // cleared through the setter so that the change event fires.
            if (CurrentJob == cachedJob)
            {
                MakeCurrentJobNull();
            }
        }

        #endregion

        #region Tool library

        public void UpdateToolAssembly(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended)
        {
            // Once stored, the assembly's info is read again, as a job reloads its assembly after an update.
            if (_toolAssemblyManager.UpdateToolAssemblyForJob(toolAssembly, newAssemblyInfoExtended))
            {
                // When the lookup finds nothing, the null-conditional passes null to
                // UpdateAssemblyInfo.
                toolAssembly.Info.UpdateAssemblyInfo(_toolAssemblyManager.GetToolAssemblyById(toolAssembly.Info.JobOwner, toolAssembly.Info.Id)?.Info);
            }
        }

        public ICollaborationServiceResult DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            return _toolAssemblyManager.RemoveTool(toolAssemblyInfoExtended.Id);
        }

        public List<ICollaborationServiceResult> DeleteToolAssemblies(List<IToolAssemblyInfoExtended> toolAssemblyInfoExtended)
        {
            // Only the ids are sent to the manager, in list order.
            return _toolAssemblyManager.RemoveTools(toolAssemblyInfoExtended.Select(info => info.Id).ToList());
        }

        public ICollaborationServiceResult CopyToolToToolLibrary(long toolAssemblyId)
        {
            return _toolAssemblyManager.CopyTool(toolAssemblyId);
        }

        public List<ICollaborationServiceResult> CopyToolsToToolLibrary(List<long> toolAssemblyId)
        {
            return _toolAssemblyManager.CopyTools(toolAssemblyId);
        }

        public ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long jobId, bool isTemp = false)
        {
            return _toolAssemblyManager.CopyToolToJob(toolAssemblyId, jobId, isTemp);
        }

        public List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId)
        {
            return _toolAssemblyManager.CopyToolsToJob(toolAssemblyIds, jobId);
        }

        public ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, ToolLibraryType toolLibraryTypeId)
        {
            return _toolAssemblyManager.CopyToolFromJob(toolAssemblyId, toolLibraryTypeId);
        }

        public List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, ToolLibraryType toolLibraryTypeId)
        {
            return _toolAssemblyManager.CopyToolsFromJob(toolAssemblyIds, toolLibraryTypeId);
        }

        /// <summary>
        /// No filters are recorded with the new tools.
        /// </summary>
        public List<long> CreateToolsWithEachItem(ToolLibraryType toolLibraryType, Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand)
        {
            // The filter unit comes from the user's preferences, so Preferences must be set before
            // this is called.
            return _toolAssemblyManager.CreateToolsWithEachItem(toolLibraryType, parentNodeIdToObjectIdPerBrand, null, Preferences.FilterUnit);
        }

        public bool ExpandCollapseAllTools(ToolLibraryType toolLibraryType, bool isCollapsed)
        {
            return _toolAssemblyManager.ExpandCollapseAllTools(toolLibraryType, isCollapsed);
        }

        #endregion

        public void SendUserInvite(IInviteUserRequest request)
        {
            _userManager.SendUserInvite(request);
        }

        #region Machines

        /// <summary>
        /// Loaded on first call and kept until RefreshNcMachines. The server side of each edit below
        /// is done by the machines provider before the user is told (see NcMachineService); these
        /// only keep the loaded list in step.
        /// </summary>
        public IList<INcMachine> GetMachines()
        {
            if (_machines == null)
            {
                RefreshNcMachines();
            }
            return _machines;
        }

        public void RefreshNcMachines()
        {
            // A null answer from the provider becomes an empty list, so a user with no machines is
            // not queried again on every GetMachines call.
            _machines = DataProvider.MachinesDataProvider.GetMachinesForCurrentUser()?.ToList() ?? new List<INcMachine>();
        }

        public void AddNcMachine(INcMachine machine)
        {
            // Only the loaded list changes; if it was not loaded yet, it is fetched first and the
            // machine is added to the fresh list.
            GetMachines().Add(machine);
        }

        public void UpdateNcMachine(INcMachine machine)
        {
            var machines = GetMachines();
            // FindIndex needs a List, so an ordered copy is searched by Id and the index found is
            // then used on the loaded list itself. A machine whose id is not loaded is not added.
            int index = machines.ToList().FindIndex(m => m.Id == machine.Id);
            if (index >= 0)
            {
                machines[index] = machine;
            }
        }

        public void DeleteNcMachine(INcMachine machine)
        {
            var machines = GetMachines();
            // Matched by Id, so a different instance describing the same machine still removes the
            // loaded one.
            var loaded = machines.FirstOrDefault(m => m.Id == machine.Id);
            if (loaded != null)
            {
                machines.Remove(loaded);
            }
        }

        public void AddNcSpindle(INcMachine machine, INcSpindle spindle)
        {
            machine.AddSpindle(spindle);
        }

        public void UpdateNcSpindle(INcMachine machine, INcSpindle spindle)
        {
            // Same copy-then-index approach as UpdateNcMachine, applied to the machine's spindles;
            // an unknown spindle id changes nothing.
            int index = machine.Spindles.ToList().FindIndex(s => s.Id == spindle.Id);
            if (index >= 0)
            {
                machine.Spindles[index] = spindle;
            }
        }

        public void DeleteNcSpindle(INcMachine machine, INcSpindle spindle)
        {
            var loaded = machine.Spindles.FirstOrDefault(s => s.Id == spindle.Id);
            if (loaded != null)
            {
                // The instance removed is the one held by the machine, not the one passed in,
                // because the two are matched only by Id.
                machine.RemoveSpindle(loaded);
            }
        }

        /// <summary>
        /// Turrets are kept in the machine's spindle list.
        /// </summary>
        public void AddNcTurret(INcMachine machine, INcTurret turret)
        {
            AddNcSpindle(machine, turret);
        }

        public void UpdateNcTurret(INcMachine machine, INcTurret turret)
        {
            UpdateNcSpindle(machine, turret);
        }

        public void DeleteNcTurret(INcMachine machine, INcTurret turret)
        {
            DeleteNcSpindle(machine, turret);
        }

        #endregion
    }
}
