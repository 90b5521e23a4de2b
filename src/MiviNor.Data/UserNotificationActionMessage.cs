using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Notification-center entry for an action message. Everything except IsRead is fixed at
    /// construction.
    /// </summary>
    public class UserNotificationActionMessage : IUserNotificationCenterMessage
    {
        private readonly int _messageId;
        private readonly DateTime _dateTime;
        private readonly IUserNotificationMessage _userNotificationMsg;
        private readonly string _message;
        private readonly bool _isExpired;
        private readonly List<INotificationText> _actionMessageTexts;

        public UserNotificationActionMessage (IUserNotificationMessage userNotificationMessage)
        {
            _messageId = userNotificationMessage.MessageId;
            // Shares the source list rather than copying it, so SplittedMessageTexts reflects
            // later changes to the source's texts.
            _actionMessageTexts = userNotificationMessage.NotificationTexts;
            _dateTime = userNotificationMessage.DateTime;
            _userNotificationMsg = userNotificationMessage;
            IsRead = userNotificationMessage.IsRead;
            // Message is the texts joined with no separator, e.g. "Order " and "shipped" give
            // "Order shipped". It is captured once, so later text edits do not change it.
            _message = string.Join ("", userNotificationMessage.NotificationTexts.Select (p => p.Message));
            _isExpired = userNotificationMessage.IsExpired;
        }

        /// <summary>
        /// Built without a source message: UserNotificationMessage and SplittedMessageTexts stay
        /// null here.
        /// </summary>
        public UserNotificationActionMessage (int messId, DateTime dt, string message, bool isExpired, bool isRead)
        {
            _messageId = messId;
            _dateTime = dt;
            IsRead = isRead;
            _message = message;
            _isExpired = isExpired;
        }

        [SuppressMessage ("ReSharper", "ConvertToAutoProperty")]
        public IUserNotificationMessage UserNotificationMessage => _userNotificationMsg;

        /// <summary>
        /// MessageId
        /// </summary>
        public int MessageId => _messageId;

        /// <summary>
        /// Settable so the read state can change locally after construction.
        /// </summary>
        public bool IsRead { get; set; }

        /// <summary>
        /// The time the message was sent.
        /// </summary>
        public DateTime DateTime => _dateTime;

        /// <summary>
        /// The message to display in the notification center.
        /// </summary>
        public string Message => _message;

        /// <summary>
        /// Entire Message, splitted into texts to determine what parts of the action message need to
        /// be modified.
        /// 
        /// The Message is used for display only.
        /// </summary>
        public List<INotificationText> SplittedMessageTexts => _actionMessageTexts;

        public bool IsExpired => _isExpired;
    }
}
