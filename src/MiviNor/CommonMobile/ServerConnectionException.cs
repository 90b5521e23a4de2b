/*
 * Exception that carries a NotificationViewModel, so whatever catches it can read the notification
 * attached when it was thrown.
 */
using System;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile {
    public class ServerConnectionException : Exception {
        /// <summary>
        /// Set only by the constructor, which passes no message to Exception, so Message keeps its
        /// default text.
        /// </summary>
        public NotificationViewModel NotificationViewModel { get; private set; }
        public ServerConnectionException(NotificationViewModel notificationViewModel) {
            this.NotificationViewModel = notificationViewModel;
        }
    }
}
