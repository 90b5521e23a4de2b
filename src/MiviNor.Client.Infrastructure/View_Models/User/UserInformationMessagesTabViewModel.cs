/*
 * Shows the user's information messages and rebuilds the list on each refresh. RefreshMessages
 * starts a cancellable background fetch through GetMessages. PopulateMessagesList then wraps each
 * result in a UserInformationMessageViewModel that is wired back to OnHyperlinkClickEvent.
 * Selecting an unread message marks it read locally at once and on the server in the background.
 * Deleting removes it from the list at once and deletes it on the server in the background. The
 * since-time in _lastRefreshTime is shared with the base class, advanced by GetMessages and reset
 * by MarkAllAsRead.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Data.NcMachine;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.DataContractsInterface;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class UserInformationMessagesTabViewModel : UserNotificationCenterTabViewModel
    {
        #region Constructors

        public UserInformationMessagesTabViewModel(IContext context, string headerText)
            : base(context, headerText)
        {
            _context = context;
            _activity = _context.Get<IActivity>();
        }

        #endregion Constructors

        #region Public Properties

        public ObservableCollection<UserInformationMessageViewModel> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                RaisePropertyChanged(() => Messages);
            }
        }

        public UserInformationMessageViewModel SelectedMessage
        {
            get { return _selectedMessage; }
            set
            {
                // Reference comparison: reselecting the same message does nothing, so there is no
                // second read call and no change notification.
                if (_selectedMessage == value) return;
                _selectedMessage = value;
                if (_selectedMessage != null && !_selectedMessage.IsRead)
                {
                    // IsRead flips locally before the server call so the list and CanMarkAllAsRead
                    // update at once. The id is copied into a local so the background call marks
                    // this message even if the selection changes before it runs.
                    _selectedMessage.IsRead = true;
                    var messageId = _selectedMessage.MessageId;
                    ExecuteAsync(() =>
                    {
                        MarkMessageRead(messageId);
                    });
                }
                RaisePropertyChanged("SelectedMessage");
            }
        }

        /// <summary>
        /// Created on first get and reused afterwards. OnDeleteMessage ignores any parameter that
        /// is not a UserInformationMessageViewModel.
        /// </summary>
        public ICommand DeleteMessageCommand { get { return _deleteMessageCommand ?? (_deleteMessageCommand = new SimpleCommand(OnDeleteMessage)); } }

        public ICommand HyperlinkCommand { get { return _hyperlinkCommand ?? (_hyperlinkCommand = new SimpleCommand(OnHyperlinkClickEvent)); } }

        #endregion Public Properties

        #region Public Methods

        public override bool MarkAllAsRead()
        {
            // Clearing the since-time makes the next GetMessages call the provider with null
            // instead of a time.
            _lastRefreshTime = null;
            // Passes the highest MessageId in the list; for example, ids 4, 9 and 7 give 9. The
            // base command runs this only when CanMarkAllAsRead is true, which needs at least one
            // message in the list.
            return _context.GetProvider<IUserNotificationMessageDataProvider>(Brand.CurrentBrand).MarkAllNonRequestMessagesAsReadForCurrentUser(Messages.Max(m => m.MessageId));
        }

        public override void RefreshMessages()
        {
            // Each refresh gets a fresh token source. The base CancelPreviousOperation cancels the
            // latest one, and PopulateMessagesList drops a result whose token was cancelled.
            _cancellationTokenSource = new CancellationTokenSource();

            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                return GetMessages();
            }, PopulateMessagesList,
            Resource.LoadingMessages);
        }

        #endregion Public Methods

        #region Private Methods

        private void OnDeleteMessage(object obj)
        {
            var messageVm = obj as UserInformationMessageViewModel;
            if (messageVm != null)
            {
                // The server delete runs in the background while the item leaves the list at once,
                // without waiting for it. The command is re-evaluated because the removed message
                // may have been the last unread one.
                ExecuteAsync(() => DeleteMessage(messageVm.MessageId));
                Messages.Remove(messageVm);
                MarkAllAsReadCommand.RaiseCanExecuteChanged();
            }
        }

        private void OnHyperlinkClickEvent(object obj)
        {
            var eventArgs = obj as IHyperLinkClickEventArgs;
            var message = eventArgs?.Parameter as UserInformationMessageViewModel;

            if (message != null)
            {
                // if the clicked message is not the selected message, manually set the selected message to the clicked message
                if (SelectedMessage != message)
                {
                    // Going through the setter marks the clicked message read, locally and on the
                    // server, before the link action runs.
                    SelectedMessage = message;
                }

                OnClickHyperlinkText(eventArgs);
            }
        }

        #endregion Private Methods

        #region Overrides

        public override bool CanMarkAllAsRead
        {
            get
            {
                // True while any message is unread; an empty list gives false.
                return Messages.Any(m => !m.IsRead);
            }
        }

        public override List<IUserNotificationCenterMessage> GetMessages()
        {
            var refreshTime = DateTime.UtcNow;
            // _lastRefreshTime is null here on the first call and after MarkAllAsRead.
            var messages = _context.GetProvider<IUserNotificationMessageDataProvider>(Brand.CurrentBrand).GetInformationMessagesForCurrentUser(_lastRefreshTime);
            // The time is taken before the fetch starts, and the next call passes it as the
            // since-time.
            _lastRefreshTime = refreshTime;
            return messages;
        }

        #endregion Overrides

        #region Methods

        private void PopulateMessagesList(CancellationToken cancellationToken, List<IUserNotificationCenterMessage> list)
        {
            // A refresh cancelled by a tab switch stops here, so its late result cannot overwrite
            // the list.
            if (cancellationToken.IsCancellationRequested) return;

            if(list != null)
            {
                // The whole collection is replaced, not merged, and the Messages setter raises the
                // change for bindings. A null list leaves the current collection in place.
                var messages = new ObservableCollection<UserInformationMessageViewModel>(list.Select(infoMsgObj => new UserInformationMessageViewModel(infoMsgObj, OnHyperlinkClickEvent)));

                Messages = messages;
            }
        }

        #endregion Methods

        #region Instances

        private ICommand _deleteMessageCommand;
        private ICommand _hyperlinkCommand;
        private IActivity _activity;
        private readonly IContext _context;
        private UserInformationMessageViewModel _selectedMessage;
        private ObservableCollection<UserInformationMessageViewModel> _messages = new ObservableCollection<UserInformationMessageViewModel>();

        #endregion Instances
    }
}
