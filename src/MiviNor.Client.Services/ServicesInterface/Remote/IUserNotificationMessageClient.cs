/*
 * Declares the client contract for the current user's notification messages: listing, counting
 * unread, marking read, deleting, and accepting or declining request messages. Messages are
 * identified by int ids, and no member here takes a result callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IUserNotificationMessageClient : IServiceClient
    {
        IMessageRequestResult AcceptMessageRequestForCurrentUser(IApplicationSettings applicationSettings, int messageId);
        bool DeclineMessageRequestForCurrentUser(IApplicationSettings applicationSettings, int messageId);
        bool DeleteMessageForCurrentUser(IApplicationSettings applicationSettings, int messageId);
        int GetNumberOfUnreadMessagesForCurrentUser(IApplicationSettings applicationSettings);
        /// <summary>
        /// lastModifiedUtc is nullable and defaults to null, so a caller may list messages without
        /// a previous timestamp.
        /// </summary>
        List<IUserNotificationMessage> ListMessagesForCurrentUser(IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null);
        /// <summary>
        /// Both bulk mark-read calls take a lastMessageId; one covers request messages and the
        /// other the rest.
        /// </summary>
        bool MarkAllNonRequestMessagesAsReadForCurrentUser(IApplicationSettings applicationSettings, int lastMessageId);
        bool MarkAllRequestMessagesAsReadForCurrentUser(IApplicationSettings applicationSettings, int lastMessageId);
        bool MarkMessageAsReadForCurrentUser(IApplicationSettings applicationSettings, int messageId);
    }
}
