// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// NotificationMessage.svc — the signed-in user's messages, kept in ServerState.
using System.Linq;

namespace MiviNorServer
{
    public static class NotificationMessageService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("NotificationMessage", "GetNumberOfUnreadMessagesForCurrentUser", call =>
            {
                lock (state) return state.RequireUser(call).Messages.Count(m => !m.IsRead);
            });
        }
    }
}
