/*
 * Declares twelve calls that lock, unlock, share or unshare a single entity by its long id. Each
 * call takes the id, IApplicationSettings and an optional callback, and returns an
 * ICollaborationServiceResult. Lock and UnLock come in matching pairs for jobs, orders, tool
 * assemblies and user NC machines. Share and UnShare pairs exist only for jobs and orders, and
 * they act on the current user's workgroup, so no workgroup id is passed.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface ICollaborationServiceClient : IServiceClient
    {
        /// <summary>
        /// Each Lock call has an UnLock counterpart that takes the same kind of id, so the release
        /// can be issued with the value that was used to lock.
        /// </summary>
        ICollaborationServiceResult LockJob(long jobId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult LockOrder(long orderId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        /// <summary>
        /// The id passed to LockTool and UnLockTool is a tool assembly id, as the parameter name
        /// toolAssemblyId shows, not a tool item id.
        /// </summary>
        ICollaborationServiceResult LockTool(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult LockUserNcMachine(long userNcMachineId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        /// <summary>
        /// The share calls take no workgroup argument; the target workgroup is always the current
        /// user's.
        /// </summary>
        ICollaborationServiceResult ShareJobWithCurrentUserWorkgroup(long jobId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult ShareOrderWithCurrentUserWorkgroup(long orderId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnLockJob(long jobId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnLockOrder(long orderId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnLockTool(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnLockUserNcMachine(long userNcMachineId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnShareJobFromCurrentUserWorkgroup(long jobId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult UnShareOrderFromCurrentUserWorkgroup(long orderId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
    }
}
