using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.Provider;

namespace MiviNor.API.Provider
{
    /// <summary>
    /// Combines workgroup membership calls and collaboration sharing and locking calls behind one
    /// provider.
    /// </summary>
    public class WorkgroupDataProvider : IWorkgroupDataProvider
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly IWorkgroupServiceClient _workgroupServiceClient;
        /// <summary>
        /// Sharing and locking go through this client; membership calls use the workgroup client.
        /// </summary>
        private readonly ICollaborationServiceClient _collaborationServiceClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkgroupDataProvider"/> class.
        /// </summary>
        /// <param name="workgroupServiceClient">The workgroup service client.</param>
        /// <param name="collaborationServiceClient"></param>
        /// <param name="applicationSettings">The application settings.</param>
        public WorkgroupDataProvider(IWorkgroupServiceClient workgroupServiceClient, ICollaborationServiceClient collaborationServiceClient, IApplicationSettings applicationSettings)
        {
            _workgroupServiceClient = workgroupServiceClient;
            _collaborationServiceClient = collaborationServiceClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Invites the user to current user workgroup.
        /// </summary>
        /// <param name="emailAddress">The email address.</param>
        /// <param name="userMessage"></param>
        /// <returns></returns>
        public IWorkgroupServiceResult InviteUserToCurrentUserWorkgroup(string emailAddress, string userMessage)
        {
            // Settings are passed last here, the order this client expects.
            return _workgroupServiceClient.InviteUserToCurrentUserWorkgroup(
                emailAddress, userMessage, _applicationSettings);
        }

        /// <summary>
        /// Removes the user from current user workgroup.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        public IWorkgroupServiceResult RemoveUserFromCurrentUserWorkgroup(long userId)
        {
            return _workgroupServiceClient.RemoveUserFromCurrentUserWorkgroup(
                userId, _applicationSettings);
        }

        /// <summary>
        /// Leaves the workgroup.
        /// </summary>
        /// <returns></returns>
        public IWorkgroupServiceResult LeaveWorkgroup()
        {
            // Acts on the current user, so no id is needed.
            return _workgroupServiceClient.LeaveWorkgroup(_applicationSettings);
        }

        /// <summary>
        /// Gets the current user workgroup.
        /// </summary>
        /// <returns></returns>
        public IWorkgroupServiceResult GetCurrentUserWorkgroup()
        {
            return _workgroupServiceClient.GetCurrentUserWorkgroup(_applicationSettings);
        }

        /// <summary>
        /// Share a job associated with the current user with the rest of the workgroup.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult ShareJobWithCurrentUserWorkgroup(long jobId)
        {
            // Sharing and unsharing return collaboration results, which callers check for lock or
            // permission outcomes.
            return _collaborationServiceClient.ShareJobWithCurrentUserWorkgroup(jobId, this._applicationSettings);
        }

        /// <summary>
        /// Revert the sharing of a job for the current user workgroup.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult UnShareJobFromCurrentUserWorkgroup(long jobId)
        {
            return _collaborationServiceClient.UnShareJobFromCurrentUserWorkgroup(jobId, this._applicationSettings);
        }

        /// <summary>
        /// Shares the order with the current user workgroup.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns>ICollaborationServiceResult.</returns>
        public ICollaborationServiceResult ShareOrderWithCurrentUserWorkgroup(long orderId)
        {
            return this._collaborationServiceClient.ShareOrderWithCurrentUserWorkgroup(orderId, this._applicationSettings);
        }

        /// <summary>
        /// Revert the sharing of a order for the current user workgroup.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns>ICollaborationServiceResult.</returns>
        public ICollaborationServiceResult UnShareOrderFromCurrentUserWorkgroup(long orderId)
        {
            return this._collaborationServiceClient.UnShareOrderFromCurrentUserWorkgroup(orderId, this._applicationSettings);
        }

        /// <summary>
        /// Lock job by current user.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult LockJob(long jobId)
        {
            // A lock is held by the current user; the matching UnLockJob must be called by that
            // user to release it.
            return _collaborationServiceClient.LockJob(jobId, _applicationSettings);
        }

        /// <summary>
        /// Unlock job by current user.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult UnLockJob(long jobId)
        {
            return _collaborationServiceClient.UnLockJob(jobId, _applicationSettings);
        }
        /// <summary>
        /// Lock order by current user.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult LockOrder(long orderId)
        {
            return _collaborationServiceClient.LockOrder(orderId, _applicationSettings);
        }
        /// <summary>
        /// Unlock order by current user.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult UnLockOrder(long orderId)
        {
            return _collaborationServiceClient.UnLockOrder(orderId, _applicationSettings);
        }

        /// <summary>
        /// Lock usernc machine by current user.
        /// </summary>
        /// <param name="userNcMachineId">The user nc machine id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult LockUserNcMachine(long userNcMachineId)
        {
            // Machine locks use the user machine id, not a job id.
            return _collaborationServiceClient.LockUserNcMachine(userNcMachineId, _applicationSettings);
        }

        /// <summary>
        /// Unlock usernc machine by current user.
        /// </summary>
        /// <param name="userNcMachineId">The user nc machine id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult UnLockUserNcMachine(long userNcMachineId)
        {
            return _collaborationServiceClient.UnLockUserNcMachine(userNcMachineId, _applicationSettings);
        }

        /// <summary>
        /// Lock the tool by the current user.
        /// Note: This will only lock the tool and not its cloned or underlying assemblies.
        /// </summary>
        /// <param name="toolAssemblyId">The tool assembly id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult LockTool(long toolAssemblyId)
        {
            // Per the summary, only this assembly is locked; clones and underlying assemblies need
            // their own calls.
            return _collaborationServiceClient.LockTool(toolAssemblyId, _applicationSettings);
        }

        /// <summary>
        /// Unlock the tool by the current user.
        /// Note: This will only unlock the tool and not its cloned or underlying assemblies.
        /// </summary>
        /// <param name="toolAssemblyId">The tool assembly id.</param>
        /// <returns></returns>
        public ICollaborationServiceResult UnLockTool(long toolAssemblyId)
        {
            return _collaborationServiceClient.UnLockTool(toolAssemblyId, _applicationSettings);
        }
    }
}
