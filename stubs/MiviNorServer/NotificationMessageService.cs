// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// NotificationMessage.svc — the signed-in user's messages, kept in ServerState.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class NotificationMessageService
    {
        /// <summary>The messages that ask the user to accept or decline; every other kind is a notification.</summary>
        static readonly NotificationType[] RequestTypes = { NotificationType.WorkGroupUserInvite, NotificationType.OrganizationUserInvite };

        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("NotificationMessage", "GetNumberOfUnreadMessagesForCurrentUser", call =>
            {
                lock (state) return state.RequireUser(call).Messages.Count(m => !m.IsRead);
            });
            router.Add("NotificationMessage", "ListMessagesForCurrentUser", call => List(state, call, m => true));
            router.Add("NotificationMessage", "ListRequestMessagesForCurrentUser", call => List(state, call, IsRequest));
            router.Add("NotificationMessage", "ListNonRequestMessagesForCurrentUser", call => List(state, call, m => !IsRequest(m)));
            router.Add("NotificationMessage", "MarkMessageAsReadForCurrentUser", call => Mark(state, call, m => m.MessageId == MessageId(call, ArgumentNames.MessageId)));
            router.Add("NotificationMessage", "MarkAllRequestMessagesAsReadForCurrentUser", call =>
                Mark(state, call, m => IsRequest(m) && m.MessageId <= MessageId(call, ArgumentNames.LastMessageId)));
            router.Add("NotificationMessage", "MarkAllNonRequestMessagesAsReadForCurrentUser", call =>
                Mark(state, call, m => !IsRequest(m) && m.MessageId <= MessageId(call, ArgumentNames.LastMessageId)));
            // A request answered is done: it leaves the list. Accepting a workgroup invitation joins that workgroup, unless the user is in another one.
            router.Add("NotificationMessage", "AcceptMessageRequestForCurrentUser", call => Answer(state, call, (user, request, workgroup) =>
            {
                if (user.Workgroup != null && user.Workgroup != workgroup)
                    return new MessageRequestResult { ErrorMessage = "You are already a member of " + user.Workgroup.WorkgroupName + "." };
                if (user.Workgroup == null)
                    workgroup.Members[workgroup.Members.FindIndex(m => m.UserId == user.Info.Id)] = WorkgroupService.Member(user, WorkgroupUserStatus.Accepted);
                user.Workgroup = workgroup;
                user.Messages.Remove(request);
                return new MessageRequestResult { Success = true };
            }));
            router.Add("NotificationMessage", "DeclineMessageRequestForCurrentUser", call => Answer(state, call, (user, request, workgroup) =>
            {
                workgroup.Members.RemoveAll(m => m.UserId == user.Info.Id && m.Status == WorkgroupUserStatus.Confirmed);
                return user.Messages.Remove(request);
            }));
            router.Add("NotificationMessage", "DeleteMessageForCurrentUser", call =>
            {
                var id = MessageId(call, ArgumentNames.MessageId);
                lock (state) return state.RequireUser(call).Messages.RemoveAll(m => m.MessageId == id) > 0;
            });
        }

        /// <summary>Adds a message to the user's list (the caller holds the state's lock); its id is new across all users.</summary>
        public static void Send(ServerState state, UserAccount user, NotificationType type, params INotificationText[] texts)
        {
            user.Messages.Add(new UserNotificationMessage
            {
                MessageId = state.Users.SelectMany(u => u.Messages).Select(m => m.MessageId).DefaultIfEmpty().Max() + 1,
                NotificationType = type,
                DateTime = DateTime.UtcNow,
                NotificationTexts = texts.ToList()
            });
        }

        /// <summary>Answers one of the user's requests (a workgroup invitation); a message id that is none of them is an argument fault.</summary>
        static object Answer(ServerState state, Call call, Func<UserAccount, UserNotificationMessage, MiviNor.DataContracts.WorkgroupInfo, object> answer)
        {
            var id = MessageId(call, ArgumentNames.MessageId);
            lock (state)
            {
                var user = state.RequireUser(call);
                var request = user.Messages.FirstOrDefault(m => m.MessageId == id && IsRequest(m));
                if (request == null || !state.Invitations.TryGetValue(id, out var workgroup))
                    throw ServiceFault.Argument(ArgumentNames.MessageId, "There is no request " + id + " of yours.");
                return answer(user, request, workgroup);
            }
        }

        static bool IsRequest(UserNotificationMessage message) => RequestTypes.Contains(message.NotificationType);

        static int MessageId(Call call, string name) =>
            int.TryParse(call.Arg(name), out var id) ? id : throw ServiceFault.Argument(name, "'" + call.Arg(name) + "' is not a message id.");

        static List<UserNotificationMessage> List(ServerState state, Call call, Func<UserNotificationMessage, bool> which)
        {
            lock (state) return state.RequireUser(call).Messages.Where(which).OrderByDescending(m => m.DateTime).Select(ServerState.Copy).ToList();
        }

        /// <summary>Marks the user's messages that match as read; false when none matched.</summary>
        static bool Mark(ServerState state, Call call, Func<UserNotificationMessage, bool> which)
        {
            lock (state)
            {
                var matched = state.RequireUser(call).Messages.Where(which).ToList();
                matched.ForEach(m => m.IsRead = true);
                return matched.Count > 0;
            }
        }
    }
}
