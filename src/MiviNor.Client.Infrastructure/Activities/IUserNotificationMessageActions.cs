/*
 * Declares access to the current user's notification messages and unread count, plus the
 * notification center view model. It also declares a workgroup-joined event that carries an
 * IWorkgroupInfo.
 */
using MiviNor.Client.Infrastructure.Controllers;
using System.Collections.Generic;

using MiviNor.DataContractsInterface;

using MiviNor.Client.Infrastructure.View_Models.User;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IUserNotificationMessageActions
    {
        event WorkgroupJoinedEventHandler WorkgroupJoinedEvent;

        List<IUserNotificationMessage> GetAllMessagesForCurrentUser();
        int GetNumberOfUnreadMessagesForCurrentUser();
        /// <summary>
        /// The caller supplies closePopupAction, an Action taking an object, when asking for the
        /// view model.
        /// </summary>
        UserNotificationMessageCenterViewModel GetNotificationCenterViewModel(System.Action<object> closePopupAction);
        void RefreshAndLockCurrentJob(IWorkgroupInfo workgroupInfo);
    }
}
