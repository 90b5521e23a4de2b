/*
 * A dialog view model collects recipient email addresses and a message, then hands a send request
 * for either a job or a list of orders to whichever callback its owner has set. The constructor
 * loads the user's contacts in a background task while an overlay is shown. The overlay is shown
 * again on send and is cleared when the owner passes results back to HandleSendJobResults or
 * HandleSendOrderErrors. Those methods sort results into success, not-found and error collections
 * for display. Each edit of EmailAddresses revalidates the addresses and re-evaluates whether
 * sending is allowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Interfaces.Job;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
	public class SendJobViewModel : ViewModel<ISendJobWindowView>, IViewEnterOrLeave
    {
        private string _errorMessage;
        private string _emailAddresses;
        private SimpleCommand _sendJobCommand;
        private ICommand _sendInviteCommand;
        private bool _isOverlayVisible;
        /// <summary>
        /// Callback used when sending a job; SendJobAction checks it before RequestSendOrders, so
        /// it wins if both are set.
        /// </summary>
        public Action<SendJobRequest> RequestSendJob;
        /// <summary>
        /// A non-null value switches the dialog into order mode: it changes Title, requires exactly
        /// one address in CanSendJob and adds a multiple-recipient error in validation.
        /// </summary>
        public Action<ISendOrderRequest> RequestSendOrders;
        public Action<IInviteUserRequest> SendUserInvite;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly ClientAppPrivateLabel _privateLabel;
        private readonly IContext _context;
        private List<string> _contactsSource;
        public IJobInfoExtended JobInfoExtended { get; private set; }
        public List<IOrderInfoExtended> OrderInfoExtendedList { get; private set; }
        public ICommand ClosedCommand { get; set; }
        /// <summary>
        /// Created on first access; its enabled state comes from CanSendJob and is refreshed by the
        /// EmailAddresses setter.
        /// </summary>
        public SimpleCommand SendJobCommand => _sendJobCommand ??
                                               (_sendJobCommand =
                                                   new SimpleCommand(SendJobAction, CanSendJob));

        public ICommand SendInviteCommand => _sendInviteCommand ?? (_sendInviteCommand = new SimpleCommand(SendInviteAction));

        public string EmailAddresses
        {
            get { return _emailAddresses; }
            set
            {
                // Returning early on an unchanged value skips revalidation and the command
                // refresh.
                if (_emailAddresses == value)
                    return;
                _emailAddresses = value;
                // Validation must run before the refresh so that CanSendJob reads the updated
                // _errorMessage.
                ValidateEmailAndUpdateErrorMessage();
                SendJobCommand.RaiseCanExecuteChanged();
            }
        }

        private List<string> EmailAddressesList => EmailAddresses.Replace(";",",").SplitCsv(false, true).Where(s => !s.IsNullOrEmptyOrWhiteSpace()).Distinct().ToList();
        public List<string> ContactsSource
        {
            get { return _contactsSource; }
            set
            {
                if (_contactsSource == value)
                    return;

                _contactsSource = value;
                RaisePropertyChanged("ContactsSource");
            }
        }

        /// <summary>
        /// Filter for the contacts list: a candidate matches when its string contains the search
        /// text, ignoring case.
        /// </summary>
        public Func<object, string, bool> Criteria => CriteriaMethod;

        private static bool CriteriaMethod(object obj, string searchText)
        {
            return (obj as string).ContainsIgnoreCaseOpt(searchText);
        }

        public string EmailMessage { get; set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage == value)
                    return;
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        public bool IsOverlayVisible
        {
            get { return _isOverlayVisible; }
            set
            {
                // Unlike the other setters there is no equality check, so every assignment raises
                // a change notification.
                _isOverlayVisible = value;
                RaisePropertyChanged("IsOverlayVisible");
            }
        }

        /// <summary>
        /// The title follows the mode chosen by which callback is set, not by which constructor was
        /// used.
        /// </summary>
        public string Title => RequestSendOrders == null ? Resource.SendJobTo : Resource.SendCartTo;

        public ObservableCollection<RequestResultMessageViewModel> SuccessfulSendJobList { get; }
        public ObservableCollection<UserNotFoundInfoViewModel> UserNotFoundEmailList { get; }
        public ObservableCollection<RequestResultMessageViewModel> SendJobErrorList { get; }
        /// <summary>
        /// CanDisplayResults and this caption are computed, so the result handlers raise their
        /// change notifications by hand after adding items.
        /// </summary>
        public string CloseCancelBtnCaption => CanDisplayResults ? Resource.Close : Resource.Cancel;
        public bool CanDisplayResults => 
            SendJobErrorList.Any() ||
            UserNotFoundEmailList.Any() ||
            SuccessfulSendJobList.Any();

        public SendJobViewModel(IContext context, ISendJobWindowView view, ClientAppPrivateLabel privateLabel) : base(view)
        {
            _context = context;
            _dispatcherContext = _context.Get<IDispatcherContext>();
            _privateLabel = privateLabel;
            UserNotFoundEmailList = new ObservableCollection<UserNotFoundInfoViewModel>();
            SendJobErrorList = new ObservableCollection<RequestResultMessageViewModel>();
            SuccessfulSendJobList = new ObservableCollection<RequestResultMessageViewModel>();
            // The scheduler current at construction is captured and the contacts task is started
            // on it.
            var scheduler = TaskScheduler.Current;
            var loadUserContactsTask = new Task(() =>
            {
                IsOverlayVisible = true;
                // The overlay stays visible while contacts are fetched for Brand.LANMETOR.
                ContactsSource = _context.GetProvider<IUserContactsProvider>(Brand.LANMETOR).UserContactsAll;
            });

            // A continuation with no options runs however the task ends, so the overlay is cleared
            // after success or failure.
            loadUserContactsTask.ContinueWith(task =>
            {
                IsOverlayVisible = false;
            });

            TaskHelper.LogExceptions(loadUserContactsTask, (() => { IsOverlayVisible = false; }));
            // The task is created unstarted, so the continuation and the logging hook are attached
            // before it can run.
            loadUserContactsTask.Start(scheduler);
        }

        public SendJobViewModel(IContext context, ISendJobWindowView view, IJobInfoExtended jobInfoExtended, ClientAppPrivateLabel privateLabel) :
            this(context, view, privateLabel)
        {
            // Job mode; OrderInfoExtendedList stays null with this constructor.
            JobInfoExtended = jobInfoExtended;
        }

        public SendJobViewModel(IContext context, ISendJobWindowView view, List<IOrderInfoExtended> listOrderInfoExtended, ClientAppPrivateLabel privateLabel) :
            this(context, view, privateLabel)
        {
            // Order mode; JobInfoExtended stays null with this constructor.
            OrderInfoExtendedList = listOrderInfoExtended;
        }

        public void Enter(object obj)
        { }

        public void Leave()
        { }

        public void ShowWindow()
        {
            // Both window calls go through the dispatcher context, so they can be made from any
            // thread.
            _dispatcherContext.Invoke(() => ViewCore.ShowDialog());
        }

        public void Close()
        {
            _dispatcherContext.Invoke(() => ViewCore.Close());
        }

        /// <summary>
        /// Each result is placed in exactly one list: unassociated addresses go to the not-found
        /// list, other failures to the error list with a looked-up message, and successes to the
        /// success list. Unlike the order handler, duplicate not-found addresses are not filtered
        /// here.
        /// </summary>
        public void HandleSendJobResults(List<ISendJobResult> results)
        {
            IsOverlayVisible = false;
            results.ForEach((result =>
            {
                if (result.JobOperationResult == JobOperationResult.EmailNotAssociated)
                {
                    _dispatcherContext.Invoke(() => UserNotFoundEmailList.Add(new UserNotFoundInfoViewModel(result.SendJobToEmailAddress)));
                }
                else if (result.JobOperationResult != JobOperationResult.Success)
                {
                    var sendJobOperationError = DataHelper.GetSendJobOperationError(result.JobOperationResult);
                    var msg = $"{result.SendJobToEmailAddress}: {sendJobOperationError}";
                    _dispatcherContext.Invoke(() => SendJobErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, msg)));
                }
                else
                {
                    var msg = $"{result.SendJobToEmailAddress}: {Resource.JobSentSuccessful}";
                    _dispatcherContext.Invoke(() => SuccessfulSendJobList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Success, msg)));
                }
            }));
            // Raised once after every result is added, so CanDisplayResults and the Close/Cancel
            // caption update together.
            RaisePropertyChanged("SuccessfulSendJobList");
            RaisePropertyChanged("UserNotFoundEmailList");
            RaisePropertyChanged("SendJobErrorList");
            RaisePropertyChanged("CanDisplayResults");
            RaisePropertyChanged("CloseCancelBtnCaption");

        }

        /// <summary>
        /// Order mode allows only one recipient, so that single address is used for every result;
        /// if none can be parsed the method returns after hiding the overlay, leaving the lists
        /// unchanged.
        /// </summary>
        public void HandleSendOrderErrors(List<ISendOrderResult> operationResults)
        {
            IsOverlayVisible = false;
            var sendOrderToEmail = EmailAddressesList.SingleOrDefault();
            if (sendOrderToEmail == null)
                return;

            foreach (var sendOrderResult in operationResults)
            {
                // Results whose order id matches no order in OrderInfoExtendedList are skipped,
                // because the messages need the order title.
                var order = OrderInfoExtendedList.FirstOrDefault(x => x.OrderId == sendOrderResult.SentOrderId);
                if (order == null)
                    continue;

                if (sendOrderResult.OrderOperationResult == OrderOperationResult.Success)
                {
                    _dispatcherContext.Invoke(() => SuccessfulSendJobList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Success, string.Format(Resource.OrderSentSuccessful, order.Title))));
                }
                else if (sendOrderResult.OrderOperationResult == OrderOperationResult.EmailNotAssociated)
                {
                    // Several orders sent to the same unknown address would each report
                    // EmailNotAssociated; this case-insensitive check keeps one entry per address.
                    if (!UserNotFoundEmailList.Any(item => String.Equals(item.EmailAddress, sendOrderToEmail, StringComparison.InvariantCultureIgnoreCase)))
                        _dispatcherContext.Invoke(() => UserNotFoundEmailList.Add(new UserNotFoundInfoViewModel(sendOrderToEmail)));
                }
                else
                {
                    var sendOrderOperationError = DataHelper.GetSendOrderError(sendOrderResult.OrderOperationResult);
                    // The failure line names the order title and recipient, and the specific error
                    // text follows on a new line.
                    var msg = string.Format(Resource.FailToSendCartToEmail, order.Title, sendOrderToEmail) + Environment.NewLine + sendOrderOperationError;

                    _dispatcherContext.Invoke(() => SendJobErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, msg)));
                }
            }

            RaisePropertyChanged("SuccessfulSendJobList");
            RaisePropertyChanged("UserNotFoundEmailList");
            RaisePropertyChanged("SendJobErrorList");
            RaisePropertyChanged("CanDisplayResults");
            RaisePropertyChanged("CloseCancelBtnCaption");
        }

        /// <summary>
        /// Only addresses whose job was sent successfully are offered to the contacts provider.
        /// </summary>
        public void AddSendJobResultsToUserContacts(IEnumerable<ISendJobResult> results)
        {
            //add destination email to contact list
            _context.GetProvider<IUserContactsProvider>(Brand.LANMETOR).TryAddCurrentUserContactAndRefreshIfNeeded(
                    results.WhereOpt(r => r.JobOperationResult == JobOperationResult.Success)
                        .Select(r => r.SendJobToEmailAddress));
        }

        private void SendJobAction(object parameter)
        {
            // The overlay stays up until one of the result handlers clears it.
            IsOverlayVisible = true;

            if (RequestSendJob != null)
            {
                RequestSendJob(new SendJobRequest { EmailAddressesList = EmailAddressesList, EmailUserMessage = EmailMessage, JobInfo = JobInfoExtended });
            }
            else if (RequestSendOrders != null)
            {
                // SingleOrDefault throws when the list holds more than one address, and CanSendJob
                // keeps the command disabled in order mode unless exactly one is present.
                RequestSendOrders(new MiviNor.Data.eCommerce.SendOrderRequest { EmailAddress = EmailAddressesList.SingleOrDefault(), EmailUserMessage = EmailMessage, OrderInfoList = OrderInfoExtendedList });
            }
        }

        /// <summary>
        /// Sending requires a non-blank address field and no validation error; order mode also
        /// requires exactly one parsed address.
        /// </summary>
        private bool CanSendJob(object parameter)
        {
            if (RequestSendOrders != null)
            {
                return !EmailAddresses.IsNullOrEmptyOrWhiteSpace() && _errorMessage.IsNullOrEmpty() && EmailAddressesList.Count == 1;
            }
            return !EmailAddresses.IsNullOrEmptyOrWhiteSpace() && _errorMessage.IsNullOrEmpty();
        }

        private void SendInviteAction(object parameter)
        {
            // The parameter is expected to be a row from the not-found list; anything else, or a
            // missing SendUserInvite callback, makes this a no-op.
            var userNotFoundInfoViewModel = parameter as UserNotFoundInfoViewModel;

            if (userNotFoundInfoViewModel == null)
                return;

            if (SendUserInvite == null)
                return;

            SendUserInvite(new InviteUserRequest(new List<string>{userNotFoundInfoViewModel.EmailAddress}, EmailMessage, _privateLabel));
            // The row is marked invited right after the callback returns, without waiting for a
            // result.
            userNotFoundInfoViewModel.IsInvited = true;
        }

        private void ValidateEmailAndUpdateErrorMessage()
        {
            // Clearing first means a corrected field drops every earlier error; each invalid
            // address then adds its own line.
            ErrorMessage = string.Empty;

            EmailAddressesList.ForEach(addr =>
            {
                if (!string.IsNullOrEmpty(addr) && !ValidationsHandler.IsValidEmail(addr))
                {
                    ErrorMessage += ErrorMessage.IsNullOrEmpty() ? string.Empty : Environment.NewLine;
                    ErrorMessage += string.Format(Resource.SpecificInvalidEmailAddress, addr);
                }
            });
            // The multiple-recipient error is appended after any address errors, so both can show
            // at once.
            if (RequestSendOrders != null && EmailAddressesList.Count > 1)
            {
                ErrorMessage += (ErrorMessage.IsNullOrEmpty() ? string.Empty : Environment.NewLine) + Resource.TransferOrdersToMultipleUsersError;
            }
        }

        /// <summary>
        /// Nothing is added unless at least one order was sent successfully; the address comes from
        /// the caller rather than from EmailAddresses.
        /// </summary>
        public void AddSendOrderResultsToUserContact(List<ISendOrderResult> results, string emailAddress)
        {
            if (!results.AnyOpt(r => r.OrderOperationResult == OrderOperationResult.Success))
                return;
            _context.GetProvider<IUserContactsProvider>(Brand.LANMETOR).TryAddCurrentUserContactAndRefreshIfNeeded(new List<string>{ emailAddress });
        }
    }
}
