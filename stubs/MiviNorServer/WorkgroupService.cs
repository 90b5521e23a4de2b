// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Workgroup.svc — the signed-in user's workgroup: made when its owner first invites someone, who is listed as pending until
// accepting the invitation joins it (declining drops the pending entry); a member who does not own it may leave it.
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class WorkgroupService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Workgroup", "GetCurrentUserWorkgroup", call => JobService.Locked(state, call, user => user.Workgroup == null
                ? new WorkgroupServiceResult { WorkgroupOperationResult = WorkgroupOperationResult.WorkgroupNotFound }
                : new WorkgroupServiceResult { Success = true, WorkgroupOperationResult = WorkgroupOperationResult.Success, WorkgroupInfo = ServerState.Copy(user.Workgroup) }));
            // The invited user gets a request in the messaging centre; accepting it (NotificationMessage.svc) joins the workgroup.
            router.Add("Workgroup", "InviteUserToCurrentUserWorkgroup", call => JobService.Locked(state, call, user =>
            {
                var invited = state.FindByEmail(call.Arg(ArgumentNames.EmailAddress) ?? "");
                if (invited == null || invited == user)
                    return new WorkgroupServiceResult { WorkgroupOperationResult = WorkgroupOperationResult.UserNotRegistered };
                if (user.Workgroup != null && invited.Workgroup == user.Workgroup)
                    return new WorkgroupServiceResult { WorkgroupOperationResult = WorkgroupOperationResult.UserAlreadyMemberOfCurrentWorkgroup };
                user.Workgroup ??= new WorkgroupInfo
                {
                    Id = state.Users.Select(u => u.Workgroup?.Id ?? 0).Max() + 1,
                    WorkgroupName = user.Info.DisplayName + "'s workgroup",
                    Members = new List<IWorkgroupMemberInfo> { Member(user, WorkgroupUserStatus.Owner) }
                };
                // Until answered, the invited user is listed as pending (the client shows a Confirmed member so).
                if (!user.Workgroup.Members.Any(m => m.UserId == invited.Info.Id))
                    user.Workgroup.Members.Add(Member(invited, WorkgroupUserStatus.Confirmed));
                var texts = new List<INotificationText> { new NotificationText(user.Info.DisplayName + " invites you to join " + user.Workgroup.WorkgroupName + ".") };
                if (!string.IsNullOrWhiteSpace(call.Arg(ArgumentNames.UserMessage)))
                    texts.Add(new NotificationText(" " + call.Arg(ArgumentNames.UserMessage).Trim()));
                NotificationMessageService.Send(state, invited, NotificationType.WorkGroupUserInvite, texts.ToArray());
                state.Invitations[invited.Messages.Last().MessageId] = user.Workgroup;
                return new WorkgroupServiceResult { Success = true, WorkgroupOperationResult = WorkgroupOperationResult.Success, WorkgroupInfo = ServerState.Copy(user.Workgroup) };
            }));
            // A member who does not own the workgroup leaves it.
            router.Add("Workgroup", "LeaveWorkgroup", call => JobService.Locked(state, call, user =>
            {
                if (user.Workgroup == null || user.Workgroup.Members.RemoveAll(m => m.UserId == user.Info.Id && m.Status != WorkgroupUserStatus.Owner) == 0)
                    return new WorkgroupServiceResult { WorkgroupOperationResult = WorkgroupOperationResult.WorkgroupNotFound };
                user.Workgroup = null;
                return new WorkgroupServiceResult { Success = true, WorkgroupOperationResult = WorkgroupOperationResult.Success };
            }));
        }

        public static WorkgroupMemberInfo Member(UserAccount user, WorkgroupUserStatus status) =>
            new WorkgroupMemberInfo { UserId = user.Info.Id, DisplayName = user.Info.DisplayName, EmailAddress = user.Info.EmailAddress, Status = status };
    }
}
