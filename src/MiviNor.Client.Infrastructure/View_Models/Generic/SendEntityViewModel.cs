/*
 * A dialog view model that gathers recipient email addresses and an optional message, validates
 * them as they are typed, and passes them with the entity to a send delegate supplied by the
 * caller, which runs on a background task. The constructor loads the user's contacts in the
 * background to offer as suggestions, and shows the overlay flag while they load. Editing
 * EmailAddresses rebuilds ErrorMessage and refreshes whether SendCommand is enabled. SendAction
 * runs the delegate off the UI thread and brings its results back through the dispatcher, where
 * HandleSendOperationResults either closes the dialog or fills the three result lists for display.
 * Unknown recipients can be invited one at a time through SendInviteCommand.
 */
using MiviNor.Client.Infrastructure.Commands;
using ValidationsHandler = MiviNor.Common.Helpers.ValidationsHandler;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using Enumeration = MiviNor.Enumerations;
using Resources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.Client.Infrastructure.View_Models.Generic
{
    public class SendEntityViewModel : System.Waf.Applications.ViewModel<ISendEntityView>, ISendToResultMessages
    {
        /// <summary>
        /// Optional callback, run once for each send whose results contain at least one success,
        /// before the lists are merged or the dialog closes.
        /// </summary>
        private System.Action EntitySentAction;

        /// <summary>
        /// Called with the distinct recipient list, EmailMessage, IncludeJobThread and
        /// EntityToSend, in that order; when null, SendAction returns at once and CanSend stays
        /// false.
        /// </summary>
        private readonly Func<List<string>, string, bool, object, ISendOperationResults> _sendEntityActionHandler;
        private string                                                                           _errorMessage;
        /// <summary>
        /// Returns the same collection instance as SuccessfulSendList, so a binding to either name
        /// sees the same items.
        /// </summary>
        public  ObservableCollection<RequestResultMessageViewModel>                              SuccessfulSendJobList
        {
            get { return SuccessfulSendList; }
        }

        /// <summary>
        /// Returns the same collection instance as SendErrorList.
        /// </summary>
        public ObservableCollection<RequestResultMessageViewModel> SendJobErrorList
        {
            get { return SendErrorList; }
        }

        private object                                              EntityToSend { get; }
        private string                                              _emailAddresses;
        private SimpleCommand                                       _sendCommand;
        private ICommand                                            _sendInviteCommand;
        private bool                                                _isOverlayVisible;
        private readonly IDispatcherContext                         _dispatcherContext;
        private readonly Enumeration.User.ClientAppPrivateLabel               _privateLabel;
        private readonly MiviNor.Interface.IContext                           _context;
        private          List<string>                               _contactsSource;
        private          ICommand                                   _closeCommand;
        private readonly bool                                       _allowMultipleRecipients;

        public SimpleCommand SendCommand
        {
            // Created lazily and then reused, so the EmailAddresses setter calls
            // RaiseCanExecuteChanged on the same command the view is bound to.
            get => _sendCommand ?? (_sendCommand = new SimpleCommand(SendAction, CanSend));
        }

        public ICommand SendInviteCommand
        {
            get => _sendInviteCommand ?? (_sendInviteCommand = new SimpleCommand(SendInviteAction));
        }

        public ICommand ClosedCommand
        {
            get => _closeCommand ?? (_closeCommand = new SimpleCommand(o => { Close(); }));
        }

        public string EmailAddresses
        {
            get => _emailAddresses;
            set
            {
                if (_emailAddresses == value) return;
                _emailAddresses = value;
                // Validation runs before the command refresh, because CanSend reads the error
                // message that this call has just rebuilt.
                ValidateEmailAndUpdateErrorMessage();
                SendCommand.RaiseCanExecuteChanged();
            }
        }

        private List<string> EmailAddressesList =>
            (EmailAddresses?.Replace(";", ",").SplitCsv()
                          .Where(s => !s.IsNullOrEmptyOrWhiteSpace())
                          .Distinct()
                          .ToList()) ?? new List<string>();


        public List<string> ContactsSource
        {
            get => _contactsSource;
            set
            {
                // Compares references, so assigning a different list with the same contents still
                // raises the notification.
                if (ReferenceEquals(_contactsSource, value)) return;
                _contactsSource = value;
                RaisePropertyChanged(nameof(ContactsSource));
            }
        }

        public Func<object, string, bool> Criteria
        {
            get => CriteriaMethod;
        }

        /// <summary>
        /// Search filter exposed through Criteria: an item matches when, as a string, it contains
        /// the search text ignoring case; an item that is not a string is passed on as null.
        /// </summary>
        private static bool CriteriaMethod(object obj, string searchText)
        {
            var p = obj as string;
            return p.ContainsIgnoreCaseOpt(searchText);
        }

        public string EmailMessage { get; set; }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                if (_errorMessage == value) return;
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        public bool IsOverlayVisible
        {
            get => _isOverlayVisible;
            // Has no equality check, so every assignment raises the notification, including those
            // made from background tasks.
            set
            {
                _isOverlayVisible = value;
                RaisePropertyChanged(nameof(IsOverlayVisible));
            }
        }

        public string Title { get; private set; }

        public ObservableCollection<RequestResultMessageViewModel> SuccessfulSendList { get; }

        public ObservableCollection<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }

        public ObservableCollection<RequestResultMessageViewModel> SendErrorList { get; }

        public string CloseCancelBtnCaption
        {
            // Shows "Close" once any result exists and "Cancel" before that;
            // HandleSendOperationResults raises this property again because it depends on the
            // lists.
            get => CanDisplayResults ? Resources.Close : Resources.Cancel;
        }

        public bool CanDisplayResults
        {
            get => SendErrorList.Any() || UserNotFoundEmailList.Any() || SuccessfulSendList.Any();
        }

        public bool IncludeJobThread { get; set; }
        public bool CanIncludeJobThread { get; }

        public SendEntityViewModel(MiviNor.Interface.IContext                  context,
                                   ISendEntityView                              view,
                                   Func<List<string>, string, bool, object, ISendOperationResults> sendEntityActionHandler,
                                   object                                             entityToSend,
                                   string                                             title,
                                   bool                                               canIncludeJobThread,
                                   bool                                               allowMultipleRecipients = true,
                                   System.Action                                      entitySentAction        = null)
            : base(view)
        {
            _context                 = context;
            _sendEntityActionHandler = sendEntityActionHandler;
            EntityToSend             = entityToSend;
            Title                    = title;
            _allowMultipleRecipients = allowMultipleRecipients;
            EntitySentAction         = entitySentAction;

            // Both services are resolved once, here, so the context must already provide them when
            // the view model is built.
            _dispatcherContext = _context.Get<IDispatcherContext>();
            _privateLabel      = _context.Get<MiviNor.Interface.IApplicationConfiguration>().AppIdentity.PrivateLabel;

            // The job thread is included unless the user turns it off; the value goes to the
            // delegate as its third argument.
            IncludeJobThread    = true;
            CanIncludeJobThread = canIncludeJobThread;

            UserNotFoundEmailList = new ObservableCollection<UserNotFoundInfoViewModel>();
            SendErrorList         = new ObservableCollection<RequestResultMessageViewModel>();
            SuccessfulSendList    = new ObservableCollection<RequestResultMessageViewModel>();

            // Contacts load on the thread pool with the overlay shown. The continuation hides the
            // overlay whether the load succeeded or failed, and the LogExceptions fallback also
            // clears it.
            Task.Run(() =>
                 {
                     IsOverlayVisible = true;
                     ContactsSource   = _context.GetProvider<Interface.Provider.IUserContactsProvider>(Enumeration.Enum.Brand.Auto).UserContactsAll;
                 }).ContinueWith(task => IsOverlayVisible = false)
                .LogExceptions(() => IsOverlayVisible = false);
        }

        public void ShowWindow()
        {
            // Showing and closing both go through the dispatcher, so callers on any thread can use
            // them.
            _dispatcherContext.Invoke(() => { ViewCore.ShowDialog(); });
        }

        public void Close()
        {
            _dispatcherContext.Invoke(() => { ViewCore.Close(); });
        }

        private void SendAction(object parameter)
        {
            if (_sendEntityActionHandler == null) return;
            IsOverlayVisible = true;
            // The recipient list and the message are read on the pool thread when the delegate
            // starts, not when the button is pressed.
            Task.Run(() => _sendEntityActionHandler(EmailAddressesList, EmailMessage, IncludeJobThread, EntityToSend))
                .ContinueWith(task => _dispatcherContext.Invoke(() =>
                                                                {
                                                                    // The overlay is hidden before task.Result is read,
                                                                    // so it goes away even if reading the result throws
                                                                    // because the delegate failed.
                                                                    IsOverlayVisible = false;
                                                                    HandleSendOperationResults(task.Result);
                                                                }))
                .LogExceptions(() => IsOverlayVisible = false);
        }


        private bool CanSend(object parameter)
        {
            return (_sendEntityActionHandler                                                != null                               &&
                    !EmailAddresses.IsNullOrEmptyOrWhiteSpace()                                                                   &&
                    _errorMessage.IsNullOrEmpty()                                                                                 &&
                    (_allowMultipleRecipients || EmailAddressesList.Count == 1));
        }


        private void SendInviteAction(object parameter)
        {
            // Any parameter that is not a UserNotFoundInfoViewModel is ignored.
            if (!(parameter is UserNotFoundInfoViewModel viewModel)) return;

            // Each invite goes to one address and carries the current EmailMessage and the
            // application's private label.
            var inviteRequest = new InviteUserRequest(new List<string>() { viewModel.EmailAddress }, EmailMessage, _privateLabel);
            // Not awaited: IsInvited is set at once and does not depend on whether the invite
            // succeeds.
            Task.Factory.StartNew(() => { _context.GetUser().SendUserInvite(inviteRequest); });

            viewModel.IsInvited = true;
        }

        private void ValidateEmailAndUpdateErrorMessage()
        {
            // Clears the error first, then adds one line for each address that fails IsValidEmail,
            // with lines joined by newlines. Each += passes through the ErrorMessage setter and
            // raises a notification.
            ErrorMessage = string.Empty;
            EmailAddressesList.ForEach(addr =>
                                       {
                                           if (!string.IsNullOrEmpty(addr) && !ValidationsHandler.IsValidEmail(addr))
                                           {
                                               ErrorMessage += ErrorMessage.IsNullOrEmpty() ? string.Empty : Environment.NewLine;
                                               ErrorMessage += string.Format(Resources.SpecificInvalidEmailAddress, addr);
                                           }
                                       });

            if (!_allowMultipleRecipients && EmailAddressesList.Count > 1)
            {
                ErrorMessage          += ErrorMessage.IsNullOrEmpty() ? string.Empty : Environment.NewLine;
                ErrorMessage          += Resources.SendToMultipleRecipientsNotAllowedError;
            }
        }

        private void HandleSendOperationResults(ISendOperationResults results)
        {
            // A null result does nothing else, since the caller has already hidden the overlay.
            if (results == null) return;

            if (results.SuccessfulSendList.AnyOpt()) EntitySentAction?.Invoke();
            // Items are appended rather than replaced, so results from repeated sends build up in
            // the same lists.
            results.SendErrorList.ForEach(item => { SendErrorList.Add(item); });
            results.SuccessfulSendList.ForEach(item => { SuccessfulSendList.Add(item); });
            results.UserNotFoundEmailList.ForEach(item => { UserNotFoundEmailList.Add(item); });
           // Hands the addresses named by the results to the contacts provider, which may add them
           // to the contact list.
           _context.GetProvider<Interface.Provider.IUserContactsProvider>(Enumeration.Enum.Brand.Auto).TryAddCurrentUserContactAndRefreshIfNeeded(results.EmailAddressesToAddToContactList);

            // The dialog closes on its own only when there are successes and no errors or unknown
            // users; otherwise it stays open to show the results.
            if (SuccessfulSendList.Any() && !SendErrorList.Any() && !UserNotFoundEmailList.Any())
            {
                Close();
                return;
            }

            // The collection properties are raised again so that bindings which re-read them
            // refresh, together with CanDisplayResults and the button caption.
            RaisePropertyChanged(nameof(SuccessfulSendList));
            RaisePropertyChanged(nameof(UserNotFoundEmailList));
            RaisePropertyChanged(nameof(SendErrorList));
            RaisePropertyChanged(nameof(CanDisplayResults));
            RaisePropertyChanged(nameof(CloseCancelBtnCaption));
        }
    }
}
