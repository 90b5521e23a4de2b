/*
 * Loads the current user's request messages through the current brand's
 * IUserNotificationMessageDataProvider, runs the call off the UI thread, and wraps the result in
 * UserActionMessageViewModel items. GetMessages passes the previous refresh time to the provider.
 * Clearing _lastRefreshTime makes the next load ask with null; mark-all-read and successful
 * accepts and declines do this. Accept and decline run their provider calls in the background,
 * then schedule a refresh on the dispatcher. A failed accept puts an error entry at the request's
 * position instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    /// <summary>
    /// Tab for request messages (shared jobs, machines and the like), which the user accepts or
    /// declines. Each refresh replaces the whole Messages collection with the provider's result.
    /// </summary>
    public class UserActionMessagesTabViewModel : UserNotificationCenterTabViewModel
    {
        /// <summary>
        /// Kept so the provider can be looked up again on each call.
        /// </summary>
        private readonly IContext _context;
        /// <summary>
        /// All three commands are created lazily on their first read and reused after that.
        /// </summary>
        private ICommand _acceptRequestCommand;
        private ICommand _declineRequestCommand;
        private ICommand _deleteMessageCommand;
        private UserActionMessageViewModel _selectedMessage;
        private ObservableCollection<UserActionMessageViewModel> _messages = new ObservableCollection<UserActionMessageViewModel>();

        public UserActionMessagesTabViewModel(IContext context, string headerText)
            : base(context, headerText)
        {
            _context = context;
        }

        public ObservableCollection<UserActionMessageViewModel> Messages
        {
            get { return _messages; }
            set
            {
                // There is no equality check, so the notice is always raised; every refresh
                // assigns a new collection, so bindings must pick up the new instance.
                _messages = value;
                RaisePropertyChanged(() => Messages);
            }
        }

        public UserActionMessageViewModel SelectedMessage
        {
            get { return _selectedMessage; }
            set
            {
                // Reference comparison, so selecting the same item again neither raises the notice
                // nor sends a read call.
                if (_selectedMessage == value) return;
                _selectedMessage = value;
                // Marked read locally at once; the provider call runs in the background.
                if (_selectedMessage != null && !_selectedMessage.IsRead)
                {
                    _selectedMessage.IsRead = true;
                    // The id is copied so the background call does not read _selectedMessage,
                    // which may point to another message by the time it runs.
                    var messageId = _selectedMessage.MessageId;
                    ExecuteAsync(() => MarkMessageRead(messageId));
                }
                RaisePropertyChanged(() => SelectedMessage);
            }
        }

        public ICommand AcceptRequestCommand { get { return _acceptRequestCommand ?? (_acceptRequestCommand = new SimpleCommand(OnAcceptRequest)); } }

        public ICommand DeclineRequestCommand { get { return _declineRequestCommand ?? (_declineRequestCommand = new SimpleCommand(OnDeclineRequest)); } }

        public ICommand DeleteMessageCommand { get { return _deleteMessageCommand ?? (_deleteMessageCommand = new SimpleCommand(OnDeleteMessage)); } }

        public override bool CanMarkAllAsRead
        {
            // This is recomputed on every read from the current items' read flags.
            get { return Messages.Any(m => !m.IsRead); }
        }

        public override bool MarkAllAsRead()
        {
            // The next refresh reloads everything, so messages whose read state changed come back.
            _lastRefreshTime = null;
            // The highest MessageId in the list is passed; for example, ids 3, 7 and 5 give 7.
            return Provider.MarkAllRequestMessagesAsReadForCurrentUser(Messages.Max(m => m.MessageId));
        }

        public override void RefreshMessages()
        {
            // A new source is made for each refresh; PopulateMessagesList checks the token of the
            // refresh it belongs to.
            _cancellationTokenSource = new CancellationTokenSource();

            // GetMessages runs in the background, and its list is handed to PopulateMessagesList
            // together with this token.
            ExecuteAsync(_cancellationTokenSource.Token, GetMessages, PopulateMessagesList, Resource.LoadingMessages);
        }

        public override List<IUserNotificationCenterMessage> GetMessages()
        {
            // The time is taken before the provider call, so messages created while the call runs
            // fall after the stored time.
            var refreshTime = DateTime.UtcNow;
            var messages = Provider.GetActionMessagesForCurrentUser(_lastRefreshTime);
            _lastRefreshTime = refreshTime;
            return messages;
        }

        private IUserNotificationMessageDataProvider Provider
        {
            // Resolved on every access for Brand.CurrentBrand, so a brand switch is picked up.
            get { return _context.GetProvider<IUserNotificationMessageDataProvider>(Brand.CurrentBrand); }
        }

        /// <summary>
        /// An accepted request reloads the list; a refused one puts an error entry in the
        /// request's place, which the user can delete to get the request back.
        /// </summary>
        private void OnAcceptRequest(object obj)
        {
            // The command parameter is the message; any other object is ignored.
            var message = obj as UserActionMessageViewModel;
            if (message == null) return;

            ExecuteAsync(CancellationToken.None, () => Provider.AcceptMessageRequestForCurrentUser(message.MessageId), (token, result) =>
            {
                if (result.Success)
                {
                    _lastRefreshTime = null;
                    // BeginInvoke queues the refresh on the UI thread without waiting for it.
                    _dispatcherContext.BeginInvoke(new Action(RefreshMessages));
                }
                else
                {
                    ShowError(message, result.ErrorMessage);
                }
            });
        }

        private void OnDeclineRequest(object obj)
        {
            var message = obj as UserActionMessageViewModel;
            if (message == null) return;

            ExecuteAsync(CancellationToken.None, () => Provider.DeclineMessageRequestForCurrentUser(message.MessageId), (token, declined) =>
            {
                // A false result changes nothing, and the request stays in the list.
                if (declined)
                {
                    _lastRefreshTime = null;
                    _dispatcherContext.BeginInvoke(new Action(RefreshMessages));
                }
            });
        }

        private void OnDeleteMessage(object obj)
        {
            var message = obj as UserActionMessageViewModel;
            if (message == null) return;

            // The item is removed at once without waiting for the provider. The mark-all button is
            // then re-queried, because the unread count may have changed.
            ExecuteAsync(() => DeleteMessage(message.MessageId));
            Messages.Remove(message);
            MarkAllAsReadCommand.RaiseCanExecuteChanged();
        }

        private void ShowError(UserActionMessageViewModel message, string errorMessage)
        {
            // Invoke runs on the UI thread and waits, because Messages is bound to the view.
            _dispatcherContext.Invoke(new Action(() =>
            {
                var index = Messages.IndexOf(message);
                // A refresh or delete may already have removed the message, and then no error
                // entry is made.
                if (index < 0) return;
                // The new entry is not kept here; it receives this tab, the request and the
                // request's index.
                new ActionMessageErrorViewModel(new UserNotificationActionMessage(message.MessageId, DateTime.UtcNow, errorMessage, false, true), this, message, index);
            }));
        }

        private void PopulateMessagesList(CancellationToken cancellationToken, List<IUserNotificationCenterMessage> list)
        {
            // A result that arrives after the tab was switched away is dropped.
            if (cancellationToken.IsCancellationRequested) return;

            // A null result leaves the current list in place.
            if (list != null)
            {
                Messages = new ObservableCollection<UserActionMessageViewModel>(list.Select(m => new UserActionMessageViewModel(m)));
            }
        }
    }
}
