/*
 * Wraps a notification-center message and exposes its id, read state and local time. At
 * construction it turns the message's split text pieces, in order, into a list of plain-text and
 * hyperlink format entries. Each hyperlink entry carries the supplied click action and event args
 * that reference this view model, so a click handler can tell which message was clicked. Setting
 * IsRead writes through to the wrapped message.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class UserInformationMessageViewModel : NotifyObject
    {
        private readonly List<ITextFormat> _listTextToFormat;
        private readonly Action<object> _clickAction;
        private readonly IUserNotificationCenterMessage _userNotificationCenterMessage;

        public UserInformationMessageViewModel(IUserNotificationCenterMessage userNotificationCenterMessage, Action<object> clickAction)
        {
            // The list must exist before ProcessMessageWithHyperLink runs, because that method
            // appends to it.
            _listTextToFormat = new List<ITextFormat>();
            _clickAction = clickAction;
            _userNotificationCenterMessage = userNotificationCenterMessage;
            ProcessMessageWithHyperLink();
        }

        public IUserNotificationMessage NotificationMessage
        {
            get { return _userNotificationCenterMessage.UserNotificationMessage; }
        }

        public int MessageId
        {
            get { return _userNotificationCenterMessage.MessageId; }
        }

        public bool IsRead
        {
            get { return _userNotificationCenterMessage.IsRead; }

            set
            {
                // A change event is raised only when the value actually changes, so assigning the
                // same value twice causes no notification.
                if (_userNotificationCenterMessage.IsRead != value)
                {
                    _userNotificationCenterMessage.IsRead = value;
                    RaisePropertyChanged("IsRead");
                }
            }
        }

        public string IsReadTextForFilter
        {
            get
            {
                return IsRead ? Resource.ReadMessages : Resource.UnreadMessages;
            }
        }

        public DateTime DateTime
        {
            // ToLocalTime treats a value of Unspecified kind as UTC; a value of Local kind is
            // returned unchanged.
            get { return _userNotificationCenterMessage.DateTime.ToLocalTime(); }
        }

        public List<ITextFormat> ListTextToFormat
        {
            get { return _listTextToFormat; }
        }

        private void ProcessMessageWithHyperLink()
        {
            // Text pieces keep their original order. A piece that matches neither type check is
            // dropped.
            foreach (INotificationText item in _userNotificationCenterMessage.SplittedMessageTexts)
            {
                var normalNotificationText = item as NotificationText;
                var hyperLinkNotificationText = item as HperlinkNotificationText;
                // The hyperlink check comes first, so a piece that is a hyperlink becomes a
                // HyperLinkFormat rather than plain text.
                if (hyperLinkNotificationText != null)
                {
                    IHyperLinkClickEventArgs eventArgs = new HyperLinkClickEventArgs(hyperLinkNotificationText.HyperlinkEventType, this);
                    _listTextToFormat.Add(new HyperLinkFormat(normalNotificationText.Message, _clickAction, eventArgs));
                }
                else if (normalNotificationText != null)
                {
                    _listTextToFormat.Add(new TextFormat(normalNotificationText.Message));
                }
            }
        }
    }
}
