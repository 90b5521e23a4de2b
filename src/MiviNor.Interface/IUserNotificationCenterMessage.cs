/*
 * A notification-center message with id, read state, timestamp, text split into parts, and expiry
 * flag.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IUserNotificationCenterMessage
    {
        int MessageId { get; }

        /// <summary>
        /// The only settable member, so marking a message read can change its state.
        /// </summary>
        bool IsRead { get; set; }

        IUserNotificationMessage UserNotificationMessage { get; }

        DateTime DateTime { get; }

        string Message { get; }

        List<INotificationText> SplittedMessageTexts { get; }

        bool IsExpired { get; }
    }
}
