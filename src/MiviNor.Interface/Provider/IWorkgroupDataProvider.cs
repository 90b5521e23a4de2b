namespace MiviNor.Interface.Provider
{
	using DataContractsInterface;

	/// <summary>
	/// Provides workgroup collaboration of the current user.
	/// </summary>
	public interface IWorkgroupDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Invites a user to the current user's workgroup.
		/// </summary>
		/// <param name="inviteUserWithEmail">The email of the user to invite.</param>
		/// <param name="userMessage">The user message.</param>
		/// <returns>The workgroup result.</returns>
		IWorkgroupServiceResult InviteUserToCurrentUserWorkgroup(string inviteUserWithEmail, string userMessage);

		/// <summary>
		/// Removes a user from the current user's workgroup.
		/// </summary>
		/// <param name="userId">The user id.</param>
		/// <returns>The workgroup result.</returns>
		IWorkgroupServiceResult RemoveUserFromCurrentUserWorkgroup(long userId);

		/// <summary>
		/// Leaves the workgroup.
		/// </summary>
		/// <returns>The workgroup result.</returns>
		IWorkgroupServiceResult LeaveWorkgroup();

		/// <summary>
		/// Gets the current user's workgroup.
		/// </summary>
		/// <returns>The workgroup result.</returns>
		IWorkgroupServiceResult GetCurrentUserWorkgroup();

		/// <summary>
		/// Shares a job with the current user's workgroup.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult ShareJobWithCurrentUserWorkgroup(long jobId);

		/// <summary>
		/// Stops sharing a job with the current user's workgroup.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnShareJobFromCurrentUserWorkgroup(long jobId);

		/// <summary>
		/// Shares an order with the current user's workgroup.
		/// </summary>
		/// <param name="orderId">The order id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult ShareOrderWithCurrentUserWorkgroup(long orderId);

		/// <summary>
		/// Stops sharing an order with the current user's workgroup.
		/// </summary>
		/// <param name="orderId">The order id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnShareOrderFromCurrentUserWorkgroup(long orderId);

		/// <summary>
		/// Locks a job.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult LockJob(long jobId);

		/// <summary>
		/// Unlocks a job.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnLockJob(long jobId);

		/// <summary>
		/// Locks an order.
		/// </summary>
		/// <param name="orderId">The order id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult LockOrder(long orderId);

		/// <summary>
		/// Unlocks an order.
		/// </summary>
		/// <param name="orderId">The order id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnLockOrder(long orderId);

		/// <summary>
		/// Locks a user NC machine.
		/// </summary>
		/// <param name="userNcMachineId">The user NC machine id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult LockUserNcMachine(long userNcMachineId);

		/// <summary>
		/// Unlocks a user NC machine.
		/// </summary>
		/// <param name="userNcMachineId">The user NC machine id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnLockUserNcMachine(long userNcMachineId);

		/// <summary>
		/// Locks a tool.
		/// </summary>
		/// <param name="toolAssemblyId">The tool assembly id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult LockTool(long toolAssemblyId);

		/// <summary>
		/// Unlocks a tool.
		/// </summary>
		/// <param name="toolAssemblyId">The tool assembly id.</param>
		/// <returns>The collaboration result.</returns>
		ICollaborationServiceResult UnLockTool(long toolAssemblyId);
	}
}
