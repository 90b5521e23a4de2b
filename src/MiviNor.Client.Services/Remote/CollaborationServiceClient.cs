using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Remote
{
	/// <summary>
	/// Client calls the Collaboration service via this class instance.
	/// This class derives from Service, which is the mid-point abstraction
	/// between the client app and the remote data access layer.
	/// Calls to this class's methods are generally 2 step synchronous,
	/// i.e. methods are called and the call returns the result.
	/// Inside the methods, HTTP request to the server can be handled
	/// both synchronously and asynchronously. Asynchronous method calls
	/// handle the server response as a callback.
	/// </summary>
	public class CollaborationServiceClient : ServiceClient, ICollaborationServiceClient
	{
		/// <summary>
		/// Every method below sends one object id plus the caller's query context to
		/// "/Collaboration.svc" as a GET request. The operation name passed to WebAccessor must
		/// match the server's method name exactly.
		/// </summary>
		public CollaborationServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/Collaboration.svc") { }

		/// <summary>
		/// Share a job with the current user's Workgroup.
		/// </summary>
		/// <param name="jobId">Job identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult ShareJobWithCurrentUserWorkgroup(long jobId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// The job id is the only parameter. The server resolves the user's workgroup from the
			// query context.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "ShareJobWithCurrentUserWorkgroup", builder.ToString(), cb);
		}

		/// <summary>
		/// Un-share a job from the current user's Workgroup.
		/// </summary>
		/// <param name="jobId">Job identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnShareJobFromCurrentUserWorkgroup(long jobId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// This matches the share call, with the same job id parameter, so a job shared with
			// one id can be un-shared with that same id.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnShareJobFromCurrentUserWorkgroup", builder.ToString(), cb);
		}

		/// <summary>
		/// Share an order with the current user's Workgroup.
		/// </summary>
		/// <param name="orderId">Order identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult ShareOrderWithCurrentUserWorkgroup(long orderId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// Orders use AddOrderId, not AddJobId. Mixing the two up would send the id under the
			// wrong query key.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddOrderId(orderId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "ShareOrderWithCurrentUserWorkgroup", builder.ToString(), cb);
		}

		/// <summary>
		/// Un-share an order from the current user's Workgroup.
		/// </summary>
		/// <param name="orderId">Order identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnShareOrderFromCurrentUserWorkgroup(long orderId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// The same order id parameter as the share call.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddOrderId(orderId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnShareOrderFromCurrentUserWorkgroup", builder.ToString(), cb);
		}

		/// <summary>
		/// Tries to lock a job from edit.<br />
		/// Used for single user mode.<br />
		/// Checkout is not permitted if lock is successful.
		/// </summary>
		/// <param name="jobId">Job identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult LockJob(long jobId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// This lock request is sent as a GET, like every other call in this class. Whether the
			// lock succeeded is reported in the returned result, not by an exception raised here.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "LockJob", builder.ToString(), cb);
		}

		/// <summary>
		/// Unlocks a locked job.
		/// </summary>
		/// <param name="jobId">Job identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnLockJob(long jobId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// The unlock is a separate call with the same job id key. This class does nothing to
			// pair it with a lock.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobId(jobId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnLockJob", builder.ToString(), cb);
		}

		/// <summary>
		/// Tries to lock a user NC machine from edit.<br />
		/// Used for single user mode.<br />
		/// Checkout is not permitted if lock is successful.
		/// </summary>
		/// <param name="userNcMachineId">User NC Machine identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult LockUserNcMachine(long userNcMachineId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// NC machine calls use the user NC machine id key, not a job or order key.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "LockUserNcMachine", builder.ToString(), cb);
		}

		/// <summary>
		/// Unlocks a locked user NC machine.
		/// </summary>
		/// <param name="userNcMachineId">User NC Machine identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnLockUserNcMachine(long userNcMachineId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// This pairs with LockUserNcMachine and takes the same id.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserNcMachineId(userNcMachineId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnLockUserNcMachine", builder.ToString(), cb);
		}

		/// <summary>
		/// Tries to lock an assembly from edit.<br />
		/// Used for single user mode.<br />
		/// Checkout is not permitted if lock is successful.
		/// </summary>
		/// <param name="toolAssemblyId">Tool assembly identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult LockTool(long toolAssemblyId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// A tool is identified by its tool assembly id.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
				.AddToolAssemblyId(toolAssemblyId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "LockTool", builder.ToString(), cb);
		}

		/// <summary>
		/// Unlocks a locked assembly.
		/// </summary>
		/// <param name="toolAssemblyId">Tool assembly identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnLockTool(long toolAssemblyId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// This pairs with LockTool and takes the same assembly id key.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
				.AddToolAssemblyId(toolAssemblyId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnLockTool", builder.ToString(), cb);
		}

		/// <summary>
		/// Tries to lock an order from edit.<br />
		/// Used for single user mode.
		/// </summary>
		/// <param name="orderId">Order identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult LockOrder(long orderId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// The order lock uses the same order id key as the share calls.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddOrderId(orderId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "LockOrder", builder.ToString(), cb);
		}

		/// <summary>
		/// Unlocks a locked order.
		/// </summary>
		/// <param name="orderId">Order identifier.</param>
		/// <param name="applicationSettings">Query context.</param>
		/// <param name="cb">Call back routine for async operation.</param>
		/// <returns>Result</returns>
		public ICollaborationServiceResult UnLockOrder(long orderId,
			IApplicationSettings applicationSettings,
			OnResult<ICollaborationServiceResult> cb = null)
		{
			// This pairs with LockOrder.
			QueryStringBuilder builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddOrderId(orderId);
			return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "UnLockOrder", builder.ToString(), cb);
		}
	}
}
