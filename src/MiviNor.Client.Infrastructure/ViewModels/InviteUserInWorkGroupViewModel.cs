/*
 * Drives a dialog that invites a person by email into the current user's workgroup or, when that
 * person is not registered, sends them an invitation to register. The constructor loads the
 * contacts outside the workgroup into ContactsSource on a background task, and Criteria filters
 * those entries against typed text. The join command validates Email and calls the workgroup
 * provider on a background task. A continuation then either stores the workgroup id and closes the
 * view, or maps the result code to an error message. IsOverlayVisible and WaitMessage mark work in
 * progress, and _cancellationTokenSource lets closing the view discard a request still running.
 */
using System;
using ValidationsHandler = MiviNor.Common.Helpers.ValidationsHandler;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// IsInviteToJoinWgSentSuccessfully can be read after the dialog closes to learn whether an
    /// invite was recorded.
    /// </summary>
    public class InviteUserInWorkGroupViewModel : ViewModel<IInviteContactInWorkGroupView>
    {
        private readonly IApplicationContext _context;
        private readonly IActivity _activity;
        private string _errorMessage;
        private string _email;
        private SimpleCommand _sendInviteToJoinWorkgroupCommand;
        private ICommand _sendInviteToRegisterUserCommand;
        private bool _isOverlayVisible;
        private bool _canShowInviteRegister;
        private ICommand _cancelCommand;
        private readonly IDispatcherContext _dispatcherContext;
        private ClientAppPrivateLabel _privateLabel;
        /// <summary>
        /// Replaced on each join attempt; OnCancel cancels the current one so a request still
        /// running when the view closes is ignored on completion.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private string _waitMessage;

        /// <summary>
        /// Enables both send commands only while Email has a non-whitespace character; the Email
        /// setter re-raises CanExecuteChanged for the join command only.
        /// </summary>
        bool CanSendInvite(object parameter)
        {
            return !string.IsNullOrWhiteSpace(Email);
        }

        void InviteUserToJoinWorkGroup(object parameter)
        {
            IsOverlayVisible = true;
            // Cleared first so a rejected or failed attempt never leaves an earlier success flag
            // set.
            IsInviteToJoinWgSentSuccessfully = false;
            // When Email trims to empty, validation fails without a message; the explicit
            // PropertyChanged refreshes the error binding either way.
            if (!ValidateEmail())
            {
                IsOverlayVisible = false;
                RaisePropertyChanged("ErrorMessage");
                return;
            }
            InviteUserAsync();
        }

        private void InviteUserAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            IsOverlayVisible = true;
            WaitMessage = Resource.SendingInvite;
            var taskSheduler = TaskScheduler.Default;
            var getSearchOptionsTask = new Task<IWorkgroupServiceResult>(() =>
            {
                // The workgroup id and success flag are set in the continuation, not here; on
                // success this refreshes the workgroup contact cache and rebuilds ContactsSource
                // from it.
                var result = _context.GetProvider<IWorkgroupDataProvider>().InviteUserToCurrentUserWorkgroup(Email, string.Empty);
                if (result.WorkgroupOperationResult == Enumerations.Constants.WorkgroupOperationResult.Success)
                {
                    var userContactsProvider = _context.GetProvider<IUserContactsProvider>();
                    userContactsProvider.RefreshCurrentUserWorkgroupContacts();
                    ContactsSource = userContactsProvider.UserContactsExcludeWorkgroupContactsList;
                }
                // Null tells the continuation that the view was closed meanwhile, so it only hides
                // the overlay.
                return _cancellationTokenSource.IsCancellationRequested ? null : result;
            });

            // The continuation below runs only on RanToCompletion, so after an exception the
            // overlay is hidden only through the callback given here.
            getSearchOptionsTask.LogExceptions(() => IsOverlayVisible = false);

            getSearchOptionsTask.ContinueWith(antecedent =>
            {
                if (antecedent.Result != null)
                {
                    // Checked again because OnCancel can run between the task returning and this
                    // continuation starting.
                    if (_cancellationTokenSource.IsCancellationRequested)
                        return;
                    if (antecedent.Result.WorkgroupOperationResult == Enumerations.Constants.WorkgroupOperationResult.Success)
                    {
                        // Sets the current user's WorkgroupId to the workgroup in the result.
                        _context.GetUser().WorkgroupId = antecedent.Result.WorkgroupInfo.Id;
                        IsInviteToJoinWgSentSuccessfully = true;
                        // OnCancel closes the view through the dispatcher, which is needed because
                        // this continuation runs on the default scheduler, not the UI thread.
                        OnCancel(null);
                    }
                    else
                        ShowInviteRequestError(antecedent.Result);
                }
                IsOverlayVisible = false;
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, taskSheduler);
            LoadingTask = getSearchOptionsTask;
            getSearchOptionsTask.Start();
        }

        private void ShowInviteRequestError(IWorkgroupServiceResult result)
        {
            // Reset first so the register option shows only for UserNotRegistered.
            CanShowInviteRegister = false;
            string error;
            switch (result.WorkgroupOperationResult)
            {
                case Enumerations.Constants.WorkgroupOperationResult.UserNotRegistered:
                    error = Resource.UserNotRegistered;
                    CanShowInviteRegister = true;
                    break;
                case Enumerations.Constants.WorkgroupOperationResult.UserAlreadyMemberOfCurrentWorkgroup:
                    error = Resource.UserAlreadyMemberOfWorkgroup;
                    break;
                // Treated like success: the workgroup id and success flag are set, but the dialog
                // stays open showing the mail failure message.
                case Enumerations.Constants.WorkgroupOperationResult.FailedSendInviteMailNotification:
                    error = Resource.FailedToSendEmail;
                    _context.GetUser().WorkgroupId = result.WorkgroupInfo.Id;
                    IsInviteToJoinWgSentSuccessfully = true;
                    break;
                default:
                    error = Resource.UnknownError;
                    break;
            }
            // HandleError hides the overlay; the continuation hides it again afterwards.
            HandleError(error);
        }

        private void OnCancel(object obj)
        {
            // Null before the first join attempt, hence the conditional call.
            _cancellationTokenSource?.Cancel();
            // Dispatched because one caller is the continuation running off the UI thread.
            _dispatcherContext.Invoke(() => ViewCore.Close());
        }

        private void SendInviteToRegisterUserAction(object parameter)
        {
            if (!ValidateEmail())
            {
                IsOverlayVisible = false;
                RaisePropertyChanged("ErrorMessage");
                return;
            }
            // The dialog closes before the invite is sent, so the send's outcome is never shown in
            // it.
            OnCancel(null);
            // Splits on comma, semicolon and space and drops empty pieces, so "one;, two" gives
            // two entries.
            List<string> emailList = new List<string>(Email.Split(new string[] { ",", ";", " " }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()));
            // Started without waiting or observing its result; the notification below does not
            // depend on whether sending succeeds.
            Task.Factory.StartNew(() =>
                                      {
                                          _context.GetUser().SendUserInvite(new InviteUserRequest(emailList, string.Empty, _privateLabel));
                                      });

            // The notification is shown only when the context returns an IActivity.
            var activity = _context.Get<IActivity>();
            if (activity != null)
            {
                MessageHelper.ShowNotification(Resource.UserInviteSentTitle, Resource.UserInviteSentMessage, false);
            }
        }

        private bool ValidateEmail()
        {
            var isValid = false;
            // Assigning Email runs its setter, which clears ErrorMessage, so the invalid-address
            // message must be set after this line to survive.
            Email = Email.Trim();
            // Empty Email returns false with ErrorMessage left null.
            if (!string.IsNullOrEmpty(Email))
            {
                if (!ValidationsHandler.IsValidEmail(Email))
                {
                    ErrorMessage = Resource.InvalidEmailAddress;
                }
                else
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        public void HandleError(string errorMessage)
        {
            IsOverlayVisible = false;
            ErrorMessage = errorMessage;
        }

        private List<string> _contactsSource;
        public List<string> ContactsSource
        {
            get
            {
                return _contactsSource;
            }
            set
            {
                // object.Equals on two lists compares references, so any newly built list raises
                // the notification even with equal content.
                if (Equals(_contactsSource, value))
                    return;
                _contactsSource = value;
                RaisePropertyChanged("ContactsSource");
            }
        }

        public Func<object, string, bool> Criteria => CriteriaMethod;

        /// <summary>
        /// Match predicate exposed as Criteria; entries are cast with as, so a non-string item
        /// reaches ContainsIgnoreCaseOpt as null.
        /// </summary>
        private static bool CriteriaMethod(object obj, string searchText)
        {
            string model = obj as string;
            return model.ContainsIgnoreCaseOpt(searchText);
        }

        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set
            {
                _isOverlayVisible = value;
                RaisePropertyChanged("IsOverlayVisible");
            }
        }

        public string WaitMessage
        {
            get { return _waitMessage; }
            set
            {
                _waitMessage = value;
                RaisePropertyChanged("WaitMessage");
            }
        }


        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                // Only an empty or whitespace address hides the register option; changing to
                // another address keeps it visible.
                if (string.IsNullOrWhiteSpace(_email))
                    CanShowInviteRegister = false;
                // Any edit clears the previous error and re-evaluates the join command's
                // CanExecute.
                ErrorMessage = null;
                RaisePropertyChanged("ErrorMessage");
                SendInviteToJoinWorkgroupCommand.RaiseCanExecuteChanged();
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Set on success and on FailedSendInviteMailNotification, cleared at the start of each
        /// join attempt.
        /// </summary>
        public bool IsInviteToJoinWgSentSuccessfully { get; private set; }
        public SimpleCommand SendInviteToJoinWorkgroupCommand
        {
            get
            {
                // Each command is created on first access and reused afterwards.
                return _sendInviteToJoinWorkgroupCommand ??
                       (_sendInviteToJoinWorkgroupCommand = new SimpleCommand(InviteUserToJoinWorkGroup, CanSendInvite));
            }
        }

        public ICommand SendInviteToRegisterUserCommand
        {
            get
            {
                return _sendInviteToRegisterUserCommand ??
                       (_sendInviteToRegisterUserCommand = new SimpleCommand(SendInviteToRegisterUserAction, CanSendInvite));
            }
        }

        public ICommand CancelCommand
        {
            // Built without a CanExecute predicate.
            get { return _cancelCommand ?? (_cancelCommand = new SimpleCommand(OnCancel)); }
        }

        public bool CanShowInviteRegister
        {
            get { return _canShowInviteRegister; }
            set
            {
                // Raises the notification only on an actual change.
                if (_canShowInviteRegister != value)
                {
                    _canShowInviteRegister = value;
                    RaisePropertyChanged("CanShowInviteRegister");
                }
            }
        }

        public InviteUserInWorkGroupViewModel(IApplicationContext context, IInviteContactInWorkGroupView view, ClientAppPrivateLabel privateLabel) : base(view)
        {
            _context = context;
            _activity = context.GetControllerActivity();
            _privateLabel = privateLabel;
            _dispatcherContext = _context.Get<IDispatcherContext>();

            var taskSheduler = TaskScheduler.Default;
            // The initial contact load runs on the default scheduler, off the constructor's
            // thread, with the overlay shown while it runs.
            var getSearchOptionsTask = new Task(() =>
            {
                IsOverlayVisible = true;
                ContactsSource = _context.GetProvider<IUserContactsProvider>().UserContactsExcludeWorkgroupContactsList;
            });

            // No continuation options are given, so the overlay is hidden whether the load
            // succeeds or faults.
            getSearchOptionsTask.ContinueWith(task =>
            {
                IsOverlayVisible = false;
            });

            getSearchOptionsTask.LogExceptions(() => IsOverlayVisible = false);
            getSearchOptionsTask.Start(taskSheduler);
        }

        public void ShowWindow()
        {
            _dispatcherContext.Invoke(false, () => ViewCore.ShowDialog());
        }

        public void Close()
        {
            // Closing from outside goes through OnCancel, so a pending join request is cancelled
            // as well.
            OnCancel(null);
        }
    }
}
