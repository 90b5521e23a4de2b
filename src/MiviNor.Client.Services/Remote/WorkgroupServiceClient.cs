/*
 * Client for the /Workgroup.svc endpoint covering the current user's workgroup: inviting by email,
 * removing a member, leaving, and reading it. Each method builds its query string from the
 * settings' current query context plus any operation arguments, then issues a GET through
 * WebAccessor that returns an IWorkgroupServiceResult and forwards the optional callback. No
 * timeout is passed and no exception wrapping is applied here, unlike the user admin and
 * notification clients.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Remote
{
    public class WorkgroupServiceClient : ServiceClient, IWorkgroupServiceClient
    {
        public WorkgroupServiceClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/Workgroup.svc")
        {
        }

        public IWorkgroupServiceResult InviteUserToCurrentUserWorkgroup(string emailAddress, string userMessage, IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null)
        {
            // Both the address and the free-text message go in the query string of a GET, not in a
            // request body, so any escaping of them is left to QueryStringBuilder.
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddEmailAddress(emailAddress).AddUserMessage(userMessage);
            return WebAccessor.Get<IWorkgroupServiceResult>(ServiceName, "InviteUserToCurrentUserWorkgroup", builder.ToString(), cb);
        }

        public IWorkgroupServiceResult RemoveUserFromCurrentUserWorkgroup(long userId, IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null)
        {
            // userId is the member to remove, appended after the current context fields.
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddUserId(userId);
            return WebAccessor.Get<IWorkgroupServiceResult>(ServiceName, "RemoveUserFromCurrentUserWorkgroup", builder.ToString(), cb);
        }

        public IWorkgroupServiceResult LeaveWorkgroup(IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null)
        {
            // Leaving takes no argument beyond the current context.
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);
            return WebAccessor.Get<IWorkgroupServiceResult>(ServiceName, "LeaveWorkgroup", builder.ToString(), cb);
        }

        public IWorkgroupServiceResult GetCurrentUserWorkgroup(IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null)
        {
            // Same context-only request as LeaveWorkgroup, differing only in the operation name.
            var builder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);
            return WebAccessor.Get<IWorkgroupServiceResult>(ServiceName, "GetCurrentUserWorkgroup", builder.ToString(), cb);
        }
    }

}
