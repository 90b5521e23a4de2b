/*
 * Owns the requests and notifications tabs, loads both at once and picks which one is shown first.
 * LoadMessagesAsync builds the tabs and starts both refreshes. Once the requests tab's task
 * finishes, it selects a tab on the dispatcher. From then on SelectedTab drives loading: switching
 * cancels the old tab's refresh and refreshes the new one, except for that first selection.
 * UpdateNotificationIcon reports the combined unread count of both tabs to the application.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Controllers;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public class UserNotificationMessageCenterViewModel : AsyncEnabledViewModel
	{
        public Action<object> _closePopupAction;
		private readonly IContext _context;
        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;
        private UserInformationMessagesTabViewModel _userInformationMessagesTabViewModel;
        private UserActionMessagesTabViewModel _userActionMessagesTabViewModel;
        private UserNotificationCenterTabViewModel _selectedTab;
        private bool _isBusy;
        private bool _isFirstTimeLoad;

        /// <summary>
        /// Holds the notifications tab and then the requests tab, in the order LoadMessagesAsync
        /// adds them.
        /// </summary>
        public ObservableCollection<UserNotificationCenterTabViewModel> Tabs { get; }

        public string WaitMessage
        {
            get
            {
                return Resource.LoadingMessages;
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                SetProperty(ref _isBusy, value);
            }
        }

        public UserNotificationCenterTabViewModel SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                // Reference comparison: reselecting the current tab neither refreshes nor raises a
                // change.
                if (_selectedTab == value) return;

                // deselect last tab then selected new tab and call refresh msg for that tab
                if (_selectedTab != null)
                {
                    // Cancelling first means a fetch still running for the old tab drops its
                    // result instead of overwriting that tab's list.
                    _selectedTab.CancelPreviousOperation();
                    _selectedTab.IsSelected = false;
                }
                _selectedTab = value;
                _selectedTab.IsSelected = true;

                // GetMessages method called till we call this event first time so skip the first entry 
                // and call here on selection change
                if (!_isFirstTimeLoad)
                {
                    _selectedTab.RefreshMessages();
                }
                RaisePropertyChanged(() => SelectedTab);
            }
        }

        public UserNotificationMessageCenterViewModel(IContext context, Action<object> closePopupAction)
        {
            _context = context;
            _activity = _context.Get<IActivity>();
            _dispatcherContext = _context.Get<IDispatcherContext>();

            Tabs = new ObservableCollection<UserNotificationCenterTabViewModel>();
            // Stays true until the first selection after loading, which keeps SelectedTab from
            // refreshing a tab that is already loading.
            _isFirstTimeLoad = true;
            _closePopupAction = closePopupAction;
        }

		#region Update Notification icon

		public void UpdateNotificationIcon()
		{
            int messageAlertCount = 0;
            if (_userActionMessagesTabViewModel != null)
            {
                // Before LoadMessagesAsync the tabs are null and count as zero. Example: 3 unread
                // requests and 2 unread notifications report 5.
                messageAlertCount = _userActionMessagesTabViewModel.Messages.Count(msg => !msg.IsRead);
            }

            int notificationAlertCount = 0;
            if (_userInformationMessagesTabViewModel != null)
            {
                notificationAlertCount = _userInformationMessagesTabViewModel.Messages.Count(msg => !msg.IsRead);
            }

            _activity.ApplicationActions.UpdateNotificationIcon(messageAlertCount + notificationAlertCount);
		}

        #endregion
        #region Load Messages

        public Task LoadMessagesAsync(Action<object> closePopupAction)
        {
            IsBusy = true;
            // Only the notifications tab receives the popup-closing action passed to this method.
            _userInformationMessagesTabViewModel = new UserInformationMessagesTabViewModel(_context, Resource.Notifications) {ClosePopupAction = closePopupAction};
            _userActionMessagesTabViewModel = new UserActionMessagesTabViewModel(_context, Resource.Requests);

            Tabs.Add(_userInformationMessagesTabViewModel);
            Tabs.Add(_userActionMessagesTabViewModel);
            // Both refreshes start without waiting for each other; only the requests tab's task is
            // continued below.
            _userActionMessagesTabViewModel.RefreshMessages();
            _userInformationMessagesTabViewModel.RefreshMessages();

            // select the requests tab at first load if it has unread requests, otherwise the notifications tab
            return _userActionMessagesTabViewModel.ExecuteAsyncTask.ContinueWith(new Action<Task>((t) =>
            {
                // IsBusy is cleared and the tab is selected inside the dispatcher call.
                _dispatcherContext.Invoke(new Action(() =>
                {
                    IsBusy = false;
                    // Example: two unread requests select the requests tab; none selects
                    // notifications, even if that tab has unread items.
                    if (_userActionMessagesTabViewModel.Messages.Count(msg => !msg.IsRead) > 0)
                    {
                        SelectedTab = _userActionMessagesTabViewModel;
                    }
                    else
                    {
                        SelectedTab = _userInformationMessagesTabViewModel;
                    }
                }));
                // Cleared once the dispatcher call returns, so the first selection skips
                // RefreshMessages and later selections refresh the chosen tab.
                _isFirstTimeLoad = false;
            }));
        }

        #endregion
    }
}
