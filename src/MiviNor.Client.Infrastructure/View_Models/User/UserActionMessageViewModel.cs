/*
 * Wraps a notification-center message for display, passing its fields through, with the time
 * converted to local and the read flag raising a change notification. A derived error view model
 * swaps itself into the parent tab's Messages collection in its constructor and keeps the message
 * it displaced. Its delete command, or ReplaceMessage, puts that displaced message back at the
 * error's current position.
 */
using System;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class UserActionMessageViewModel : NotifyObject
    {
        #region Private Members

        private IUserNotificationCenterMessage _userNotificationCenterMessage;

        #endregion

        #region Constructors

        public UserActionMessageViewModel(IUserNotificationCenterMessage userNotificationCenterMessage)
        {
            _userNotificationCenterMessage = userNotificationCenterMessage;
        }

        #endregion

        #region Public Members

        public int MessageId
        {
            get { return _userNotificationCenterMessage.MessageId; }
        }

        public bool IsRead
        {
			get { return _userNotificationCenterMessage.IsRead; }
			set
			{
				// Writes and notifies only on an actual change, so assigning the current value
				// raises nothing.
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
				if (!IsRead)
				{
					return Resource.UnreadMessages;
				}
				return Resource.ReadMessages;
			}
		}

        public DateTime DateTime
        {
            // Converts on every read; ToLocalTime treats a value whose Kind is Unspecified as UTC.
            get { return _userNotificationCenterMessage.DateTime.ToLocalTime(); }
        }

        public string Message
        {
            get { return _userNotificationCenterMessage.Message; }
        }

		public bool IsExpired
		{
			get { return _userNotificationCenterMessage.IsExpired; }
		}

		#endregion
	}

	public class ActionMessageErrorViewModel : UserActionMessageViewModel
	{
		#region Private Members

		//Member for delete command
		private ICommand _deleteCommand;

		//Message To replace
		private readonly UserActionMessageViewModel _messagetoReplace;

		//To ensure message is inside Vm Collection
		private readonly UserActionMessagesTabViewModel _parentVm;

		#endregion

		#region Constructor

		public ActionMessageErrorViewModel(IUserNotificationCenterMessage centerMessage, UserActionMessagesTabViewModel context, UserActionMessageViewModel messagetoreplace, int index)
			: base(centerMessage)
		{
			_parentVm = context;
			_messagetoReplace = messagetoreplace;
			// The swap happens at construction, so index must be valid in Messages or RemoveAt
			// throws. With index 2, the item at 2 is removed and this takes its place, leaving the
			// count unchanged.
			_parentVm.Messages.RemoveAt(index);
			_parentVm.Messages.Insert(index, this);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public ICommand DeleteMessageCommand => _deleteCommand ?? (_deleteCommand = new SimpleCommand(OnDelete));

		private void OnDelete(object obj)
		{
			// Looks up the current position rather than the constructor's index, since the list
			// may have shifted. If this is no longer in the list (-1), nothing happens, so
			// repeated calls do nothing.
			var index = _parentVm.Messages.IndexOf(this);
			if (index >= 0)
			{
				_parentVm.Messages.RemoveAt(index);
				_parentVm.Messages.Insert(index, _messagetoReplace);
			}
		}

		public void ReplaceMessage()
		{
			OnDelete(null);
		}

		#endregion
	}
}
