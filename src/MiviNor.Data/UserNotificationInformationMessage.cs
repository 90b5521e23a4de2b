/*
 * Wraps a received notification message for the notification center, taking its id, time, read
 * flag and text parts at construction. The display text is built once by joining every part's
 * Message with no separator. IsRead can be changed afterwards without touching the wrapped
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class UserNotificationInformationMessage : IUserNotificationCenterMessage
    {
        private int _messageId;
        private DateTime _dateTime;
        private IUserNotificationMessage _userNotificationMsg;
        private string _message;
        private readonly List<INotificationText> _informationMessageTexts;

        public UserNotificationInformationMessage (IUserNotificationMessage userNotificationMessage)
        {
            _messageId = userNotificationMessage.MessageId;
            _informationMessageTexts = userNotificationMessage.NotificationTexts;
            _dateTime = userNotificationMessage.DateTime;
            _userNotificationMsg = userNotificationMessage;
            IsRead = userNotificationMessage.IsRead;
            // Parts are joined with no separator, so "Tool " and "ready" become "Tool ready".
            _message = string.Join ("", userNotificationMessage.NotificationTexts.Select (p => p.Message));
        }

        [SuppressMessage ("ReSharper", "ConvertToAutoProperty")]
        public IUserNotificationMessage UserNotificationMessage => _userNotificationMsg;

        public List<INotificationText> SplittedMessageTexts => _informationMessageTexts;

        /// <summary>
        /// MessageId
        /// </summary>
        public int MessageId => _messageId;

        /// <summary>
        /// Starts from the source's flag; later changes stay on this wrapper.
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
        /// Read from the wrapped message on each call rather than copied at construction, so it
        /// follows later changes there.
        /// </summary>
        public bool IsExpired => _userNotificationMsg.IsExpired;
    }
}
