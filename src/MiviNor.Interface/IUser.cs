using System.Collections.Generic;
using System.ComponentModel;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Interface
{
    /// <summary>
    /// The signed-in user, owning jobs, tool libraries, machines and purchasing accounts.
    /// </summary>
    public interface IUser : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
    {
        string PartnerName { get; }
        IUserInfo Info { get; }
        /// <summary>
        /// Null when the user belongs to no workgroup.
        /// </summary>
        int? WorkgroupId { get; set; }
        ZalveRoUserSubscriptionInfo UserSubscriptionInfo { get; }
        /// <summary>
        /// Tells whether the user has a subscription.
        /// </summary>
        bool IsUserSubscribed { get; }
        /// <summary>
        /// Indicates if the logged in user can impersonate another user...
        /// </summary>
        bool CanImpersonate { get; }
        /// <summary>
        /// Result of the user's registration.
        /// </summary>
        UserOperationResult UserRegistrationStatus { get; }
        IUserPreferences Preferences { get; }
        /// <summary>
        /// Tells whether the user is a guest.
        /// </summary>
        bool IsGuest { get; }

        /// <summary>
        ///     The user has access to current saved jobs (not temp ones)
        /// </summary>
        IList<IJob> Jobs { get; }

        /// <summary>
        /// Extended information about the user's jobs.
        /// </summary>
        IJobsInformationExtended JobsInformation { get; }

        /// <summary>
        /// My Tools and My Workholdings are separate tool libraries.
        /// </summary>
        IToolLibraryInfoExt MyToolsInfo { get; }

        IToolLibraryInfoExt MyWorkholdingsInfo { get; }

        /// <summary>
        /// Indicates whether the user's tool library needs to be refreshed
        /// </summary>
        bool IsRefreshMyToolLibraryNeeded { get; set; }

        /// <summary>
        /// The purchasing accounts of the user.
        /// </summary>
        IList<IPurchasingAccountInfoExt> PurchasingAccounts { get; }
        IList<PurchasingAccountType> PurchasingAccountTypes { get; }
        /// <summary>
        /// Returns whether the delete succeeded.
        /// </summary>
        bool DeletePurchasingAccount(IPurchasingAccountInfoExt purchasingAccountInfoExt);
        IUserECommerce UserECommerce { get; }
        /// <summary>
        /// Settable, and MakeCurrentJobNull clears it; IUserNotification reports changes of the
        /// current job.
        /// </summary>
        IJob CurrentJob { get; set; }
        IDataProvider DataProvider { get; }

        /// <summary>
        /// Does the current UserInfo or WorkgroupInfo has access to Jobs concept.
        /// </summary>
        bool HasAccessToJobs { get; }

        /// <summary>
        /// Adds or updates the <paramref name="purchasingAccounts"/> and return a boolean 
        /// indicator that determines whether the purchasing account was successfully added or updated.
        /// </summary>
        /// <param name="purchasingAccounts">The purchasing accounts to add/update.</param>
        bool UpsertPurchasingAccounts(IList<IPurchasingAccountInfoExt> purchasingAccounts);
        /// <summary>
        /// Returns the user's machines.
        /// </summary>
        IList<INcMachine> GetMachines();
        INcMachineCollection MachineCollectionPointer { get; }
        IJobCollection JobCollectionPointer { get; }
        /// <summary>
        /// When markJobAsTemp is true, the job is temporary and left out of Jobs.
        /// </summary>
        IJob AddJob(IJobInfoExtended jobInfoExtended, bool markJobAsTemp = false);
        /// <summary>
        /// Bulk deletes return one result per job.
        /// </summary>
        ICollaborationServiceResult DeleteJob(IJobInfoExtended jobInfoExtended);
        List<ICollaborationServiceResult> DeleteMultipleJobs(List<IJobInfoExtended> jobsListToDelete);
        /// <summary>
        /// RecoverJob restores a deleted job; PurgeJob removes it, and IsPurgedJob checks it.
        /// </summary>
        IJob RecoverJob(IJobInfoExtended jobInfoExtended);
        IJob UpdateJob(IJob job, IJobInfoExtended newJobInfoExtended);
        void PurgeJob(IJobInfoExtended jobInfoExtended);
        /// <summary>
        /// Returns an int result of the image change.
        /// </summary>
        int ChangeJobImage(IJob job, string imagePath);
        bool IsPurgedJob(IJobInfoExtended jobInfoExtended);
        IJob CopyJob(IJob job);
        List<ISendJobResult> SendJob(ISendJobRequest request);
        /// <summary>
        /// Starts editing the user.
        /// </summary>
        void StartEditing();
        IJob AddTempJob();
        /// <summary>
        /// Copies the template job with this id into the current user's jobs.
        /// </summary>
        IJob CopyTemplateJobToCurrentUser(long jobId);
        IJob AddMyToolJobToUser();
        /// <summary>
        /// Updates the assembly with the new info.
        /// </summary>
        void UpdateToolAssembly(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended);
        void MakeCurrentJobNull();
        ICollaborationServiceResult DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        List<ICollaborationServiceResult> DeleteToolAssemblies(List<IToolAssemblyInfoExtended> toolAssemblyInfoExtended);

        /// <summary>
        /// If the current job is not temp, It will return null, and <paramref name="activeSourceInfo"/> will be null
        /// But, if the current job is temp, then it will return the that job's assembly, to be replaced with union assembly
        /// </summary>
        /// <param name="activeSourceInfo">
        /// If the current job is temp, Then this will contain and return the updated FilterList and Brand
        /// If the current job is not temp, This will return null
        /// </param>
        /// <returns>
        /// If the current job is temp, It will return the TOP assembly so that the other unions assemblies can be replaced
        /// If the current job is not temp, It will return null
        /// </returns>
        IToolAssembly ReplaceTempJobAssemblyIfNeeded(out IToolsSourceInfo activeSourceInfo);
        /// <summary>
        /// Drops cached jobs, so the next read fetches them again.
        /// </summary>
        void ClearCachedJobs();
        void SendUserInvite(IInviteUserRequest request);
        /// <summary>
        /// Reloads the machines; the calls below edit machines, spindles and turrets.
        /// </summary>
        void RefreshNcMachines();
        void AddNcMachine(INcMachine machine);
        void UpdateNcMachine(INcMachine machine);
        void DeleteNcMachine(INcMachine machine);
        void AddNcSpindle(INcMachine machine, INcSpindle spindle);
        void UpdateNcSpindle(INcMachine machine, INcSpindle spindle);
        void DeleteNcSpindle(INcMachine machine, INcSpindle spindle);
        void AddNcTurret(INcMachine machine, INcTurret turret);
        void UpdateNcTurret(INcMachine machine, INcTurret turret);
        void DeleteNcTurret(INcMachine machine, INcTurret turret);
        void StartMachines();
        void StartJobManagement();
        void StartMachineEdition(INcMachineExt machineExt);
        /// <summary>
        /// Refreshes the info of the job with this id.
        /// </summary>
        IJobInfoExtended RefreshJobInfo(long jobId);
        void RefreshCurrentJob();
        void RefreshJobs();
        ICollaborationServiceResult CopyToolToToolLibrary(long toolAssemblyId);
        List<ICollaborationServiceResult> CopyToolsToToolLibrary(List<long> toolAssemblyId);
        /// <summary>
        /// When isTemp is true, the target job is treated as temporary.
        /// </summary>
        ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long jobId, bool isTemp = false);
        List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId);
        /// <summary>
        /// The target library is chosen by its type.
        /// </summary>
        ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, ToolLibraryType toolLibraryTypeId);
        List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, ToolLibraryType toolLibraryTypeId);
        /// <summary>
        /// The user's shop.
        /// </summary>
        IMyShop MyShopPointer { get; }

        /// <summary>
        ///     Create Tools with each item as a new tool
        /// </summary>
        /// <remarks>This method creates Toolassembly for each item in the list.</remarks>
        /// <param name="toolLibraryType">The tool library type.</param>
        /// <param name="parentNodeIdToObjectIdPerBrand">Dictionary of list of unique identifiers per parentNodeIds per brand</param>
        /// <returns>list of new ToolAssembly with each item as a new tool assembly</returns>
        List<long> CreateToolsWithEachItem(ToolLibraryType toolLibraryType, Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand);
        /// <summary>
        /// Returns whether the expand or collapse was applied.
        /// </summary>
        bool ExpandCollapseAllTools(ToolLibraryType toolLibraryType, bool isCollapsed);
        /// <summary>
        /// This overload also sends filters and their unit; the other sends items only.
        /// </summary>
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItems, IGroupedFilters groupedFilters, Units filterUnit = Units.Undefined);
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItemInfos);
        /// <summary>
        /// Expands or collapses all folders at once.
        /// </summary>
        bool ExpandCollapseAllFolders(bool isCollapsed);
    }
}
