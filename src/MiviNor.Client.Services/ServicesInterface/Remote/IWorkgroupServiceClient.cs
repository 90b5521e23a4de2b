/*
 * Declares the client contract for the current user's workgroup: reading it, inviting a user by
 * e-mail with a message, removing a user by id, and leaving it. Each call returns an
 * IWorkgroupServiceResult and takes an optional callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IWorkgroupServiceClient : IServiceClient
    {
        IWorkgroupServiceResult GetCurrentUserWorkgroup(IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null);
        IWorkgroupServiceResult InviteUserToCurrentUserWorkgroup(string emailAddress, string userMessage, IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null);
        IWorkgroupServiceResult LeaveWorkgroup(IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null);
        IWorkgroupServiceResult RemoveUserFromCurrentUserWorkgroup(long userId, IApplicationSettings applicationSettings, OnResult<IWorkgroupServiceResult> cb = null);
    }
}
