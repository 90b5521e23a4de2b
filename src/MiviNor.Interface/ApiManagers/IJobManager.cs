/*
 * Manages a user's jobs: listing, adding, updating, deleting, recovering, purging, copying,
 * sending, and copying template jobs. Deletion returns an ICollaborationServiceResult per job,
 * while recover, purge and update return bool.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using Enumerations.Constants;
    using DataContractsInterface;

    public interface IJobManager
    {
        /// <summary>
        /// currentJob is optional and defaults to null.
        /// </summary>
        IJobsInformationExtended GetUsersJobs(IUser user, IJob currentJob = null);
        /// <summary>
        /// markJobAsTemp chooses the temp flag. AddTempJobToUser and AddMyToolJobToUser take only
        /// the user.
        /// </summary>
        IJob AddJobToUser(IUser user, IJobInfoExtended jobInfoExtended, bool markJobAsTemp);
        ICollaborationServiceResult DeleteJobFromUser(IJobInfo jobInfo);
        List<ICollaborationServiceResult> DeleteMultipleJobs(List<IJobInfoExtended> jobsListToDelete);
        bool RecoverJobForUser(IJobInfo jobInfo);
        bool PurgeJobFromUser(IJobInfo jobInfo);
        bool UpdateJobForUser(IJob job, IJobInfoExtended newJobInfoExtended);
        int ChangeJobsImage(IJob job, string imagePath);
        long CopyJobForUser(IJobInfo jobInfo);
        List<ISendJobResult> SendJobToOtherUsers(ISendJobRequest request);
        IJob AddTempJobToUser(IUser user);
        IJob AddMyToolJobToUser(IUser user);
        IJob GetJobById(IUser user, long jobId);
        IJob CopyTemplateJobToCurrentUser(IUser user, long jobId);
        /// <summary>
        /// Takes assembly ids, item ids and item infos separately, along with the filters and the
        /// unit they were set in.
        /// </summary>
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage,
            List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItems, IGroupedFilters groupedFilters, Units filterUnit);
        bool ExpandCollapseAllFolders(bool isCollapsed);
    }
}
