/*
 * Shared base for the notification-center tabs. It holds the selection state and the gated
 * mark-all-as-read command. It also holds the server calls that mark or delete a single message
 * and the routing of message hyperlinks to job, machine, order, tutorial and custom tool actions.
 * Subclasses supply GetMessages, RefreshMessages, MarkAllAsRead and the CanMarkAllAsRead rule.
 * MarkAllAsReadCommand is enabled only while the tab is selected, not busy and the subclass allows
 * it, and the setters and server calls here re-evaluate it. After a successful mark-all the tab
 * refreshes itself through the dispatcher, and a hyperlink that passes the early checks ends by
 * calling ClosePopupAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Data.NcMachine;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.Interface.Provider;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.Infrastructure.View_Models.User
{
    public abstract class UserNotificationCenterTabViewModel : AsyncEnabledViewModel
    {
        #region Constructors

        protected UserNotificationCenterTabViewModel(IContext context, string headerText)
        {
            _context = context;
            _headerText = headerText;
            _activity = context.Get<IActivity>();
            _dispatcherContext = _context.Get<IDispatcherContext>();

            // Hooks OnOperationSuccessfullyCompleted so the command's enabled state is
            // re-evaluated whenever that event fires.
            OnOperationSuccessfullyCompleted += new EventHandler(OnMarkAllAsReadCompleted);
        }

        ~UserNotificationCenterTabViewModel()
        {
            OnOperationSuccessfullyCompleted -= new EventHandler(OnMarkAllAsReadCompleted);
        }

        #endregion Constructors

        #region Public Abstract Properties

        /// <summary>
        /// The subclass rule for whether there is anything to mark. CanMarkAllAsReadExecuted checks
        /// it last, after selection and busy state.
        /// </summary>
        public abstract bool CanMarkAllAsRead { get; }

        #endregion Public Abstract Properties

        #region Instances
        
        private bool _isSelected;
        private string _headerText;
        private readonly IActivity _activity;
        private readonly IContext _context;
        
        private SimpleCommand _markAllAsReadCommand;

        #endregion Instances
        
        #region Public Properties 

        public string HeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                SetProperty(ref _headerText, value);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Selection is one of the command's conditions, so every set re-evaluates its
                // enabled state.
                SetProperty(ref _isSelected, value, () => IsSelected);
                MarkAllAsReadCommand.RaiseCanExecuteChanged();
            }
        }

        public SimpleCommand MarkAllAsReadCommand
        {
            // Created once on first use. CanMarkAllAsReadExecuted gates it and MarkAllAsReadAction
            // runs it.
            get { return _markAllAsReadCommand ?? (_markAllAsReadCommand = new SimpleCommand(MarkAllAsReadAction, CanMarkAllAsReadExecuted)); }
        }

        private bool CanMarkAllAsReadExecuted(object obj)
        {
            // A tab that is not selected or is busy never allows mark-all, whatever its messages.
            if (!IsSelected || IsBusy) return false;
            return CanMarkAllAsRead;
        }

        public void CancelPreviousOperation()
        {
            // Cancels the source from the latest RefreshMessages. Before any refresh the field is
            // null and this does nothing.
            _cancellationTokenSource?.Cancel();
        }

        #endregion Public Properties

        #region Protected Fields

        /// <summary>
        /// Since-time for incremental fetches, set and reset by subclasses.
        /// </summary>
        protected DateTime? _lastRefreshTime;
        protected IDispatcherContext _dispatcherContext;
        protected CancellationTokenSource _cancellationTokenSource;

        #endregion Protected Fields

        #region Public Abstract Methods

        public abstract List<IUserNotificationCenterMessage> GetMessages();
        public abstract bool MarkAllAsRead();
        public abstract void RefreshMessages();

        #endregion Public Abstract Methods

        #region Protected Methods

        protected virtual void DeleteMessage(int messageId)
        {
            // Deletes on the server for the current user under the current brand, then
            // re-evaluates the command because an unread message may be gone.
            var datap = _context.GetProvider<IUserNotificationMessageDataProvider>(Brand.CurrentBrand);
            datap.DeleteMessageForCurrentUser(messageId);
            
            MarkAllAsReadCommand.RaiseCanExecuteChanged();
        }

        protected void MarkMessageRead(int messageId)
        {
            // After the server call the command is re-evaluated, since the tab may now have no
            // unread messages left.
            var datap = _context.GetProvider<IUserNotificationMessageDataProvider>(Brand.CurrentBrand);
            datap.MarkMessageAsReadForCurrentUser(messageId);

            MarkAllAsReadCommand.RaiseCanExecuteChanged();
        }

        private void OnMarkAllAsReadCompleted(object sender, EventArgs e)
        {
            MarkAllAsReadCommand.RaiseCanExecuteChanged();
        }

        protected void OnClickHyperlinkText(IHyperLinkClickEventArgs hyperLinkClickEventArgs)
        {
            // Only clicks whose parameter is a UserInformationMessageViewModel are handled.
            // Anything else returns without closing the popup.
            UserInformationMessageViewModel userInformationMessageVm = hyperLinkClickEventArgs?.Parameter as UserInformationMessageViewModel;
            if (userInformationMessageVm == null)
                return;
            var userNotificationMessage = userInformationMessageVm.NotificationMessage;
            // While an assembly is pending for a job and the user may not leave its page, the
            // click is dropped and the popup stays open.
            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob && !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob()) return;

            switch (hyperLinkClickEventArgs.HyperlinkType)
            {
                case NotificationMessageHyperlinkEventType.JobOpenRequest:
                case NotificationMessageHyperlinkEventType.JobOpenTools:
                    // A missing SharedJobId becomes 0, which skips the lookup and lands in the
                    // not-found branch below.
                    var jobId = userNotificationMessage.SharedJobId.GetValueOrDefault();
                    bool foundOpenItem = false;
                    if (jobId > 0)
                    {
                        var user = _context.GetUser();
                        // Jobs are reloaded first so a job shared after the last load can be
                        // found.
                        user.RefreshJobs();

                        var job = user.Jobs.FirstOrDefault(p => p.Info.Id == jobId);
                        if (job != null)
                        {
                            foundOpenItem = true;
                            job.RequireAssembliesRefresh();
                            // JobOpenTools opens the Tools pane; JobOpenRequest opens the
                            // Information pane.
                            if (hyperLinkClickEventArgs.HyperlinkType == NotificationMessageHyperlinkEventType.JobOpenTools)
                            {
                                _activity.JobActions.OnOpenJob(job, JobDetailsPane.Tools);
                            }
                            else
                            {
                                _activity.JobActions.OnOpenJob(job, JobDetailsPane.Information);
                            }
                        }
                    }

                    // Example: a null SharedJobId, or an id not among the reloaded jobs, shows the
                    // warning and deletes this message on the server.
                    if (!foundOpenItem)
                    {
                        MessageHelper.ShowNotification(Resource.IssueWithJobOpen, Resource.JobNotFound, StaticImageResource.Warning, false);
                        DeleteMessage(userNotificationMessage.MessageId);
                    }
                    break;
                case NotificationMessageHyperlinkEventType.MachineOpen:
                    // Same pattern as jobs: a missing id becomes 0 and ends as not found, with a
                    // warning and the message deleted.
                    var machineId = userNotificationMessage.SharedMachineId.GetValueOrDefault();
                    foundOpenItem = false;
                    if (machineId > 0)
                    {
                        var user = _context.GetUser();
                        user.RefreshNcMachines();

                        var machines = user.GetMachines();
                        var machine = machines.FirstOrDefault(p => p.Id == machineId);
                        if (machine != null)
                        {
                            foundOpenItem = true;
                            // The found machine is wrapped in NcMachineExt before it is opened.
                            _activity.MachineActions.OnOpenMachine(new NcMachineExt(machine));
                        }
                    }

                    if (!foundOpenItem)
                    {
                        MessageHelper.ShowNotification(Resource.IssueWithMachineOpen, Resource.MachineNotFound, StaticImageResource.Warning, false);
                        DeleteMessage(userNotificationMessage.MessageId);
                    }
                    break;
                case NotificationMessageHyperlinkEventType.OrderGoToCart:
                    var orderId = userNotificationMessage.OrderId.GetValueOrDefault();
                    // Unlike jobs and machines, a missing or zero OrderId does nothing here, with
                    // no warning and no delete. Only a positive id that matches no reloaded order
                    // reaches the not-found branch.
                    if (orderId > 0)
                    {
                        var user = _context.GetUser();
                        user.UserECommerce.RefreshOrders();
                        var order = user.UserECommerce.Orders.FirstOrDefault(p => p.Info.OrderId == orderId);
                        if (order != null)
                        {
                            _activity.OrderActions.ShowShoppingCart(order);
                        }
                        else
                        {
                            MessageHelper.ShowNotification(Resource.IssueWithCartOpen, Resource.CartNotFound,
                                StaticImageResource.Warning, false);
                            DeleteMessage(userNotificationMessage.MessageId);
                        }
                    }
                    break;
                case NotificationMessageHyperlinkEventType.GoToTutorials:
                    var appconfig = _context.Get<IApplicationConfiguration>();
                    // The tutorial address comes from the private-label VideoLibraryUrl setting; a
                    // blank or whitespace value falls back to the fixed address below.
                    var shopLocatorUri = appconfig.AppIdentity.GetPrivateLabelSettingValue(
                        ClientAppPrivateLabelSettingType.VideoLibraryUrl);

                    if (shopLocatorUri.IsNullOrEmptyOrWhiteSpace())
                    {
                        shopLocatorUri = @"https://www.youtube.com/playlist?list=PLYfz_BBrcZh_5DLWz3mbCDMG44ySykplO";
                    }

                    ProcessMobile.Start(shopLocatorUri);
                    break;
                case NotificationMessageHyperlinkEventType.OpenCustomTool:
                    var toolId = userNotificationMessage.CustomToolObjectId.GetValueOrDefault();
                    // Only a positive CustomToolObjectId starts the tool; otherwise the click just
                    // closes the popup.
                    if (toolId > 0)
                    {
                        _activity.MyShopActions.StartMyTools(toolId);
                    }
                    break;
                // Other hyperlink types do nothing beyond closing the popup.
                default:
                    break;
            }

            // close pop up before OnOpenJob raise route event this is done intentionally because of probem in WPF
            // if pop up is proned to Main window and open teh page near by button is really cumbarsome. even though 
            // we can open pop up in a top most window route event forward and popup vanish in foreground window if its topmost that worls
            ClosePopupAction(null);
        }

        #endregion Protected Methods

        #region Events

        /// <summary>
        /// Assigned by the owner of the tab and invoked with null after each hyperlink that passes
        /// the early checks in OnClickHyperlinkText.
        /// </summary>
        public Action<object> ClosePopupAction;

        #endregion Events

        #region Private Methods
        private void MarkAllAsReadAction(object obj)
		{
            // Runs the subclass MarkAllAsRead in the background with no cancellation. Only a true
            // result triggers a refresh, which is queued on the dispatcher rather than run in the
            // completion handler.
            ExecuteAsync(CancellationToken.None, MarkAllAsRead, (token, result) =>
            {
                if (result)
                {
                    _context.Get<IDispatcherContext>().BeginInvoke(new Action(RefreshMessages));
                }
            }, Resource.MarkingAllAsRead);

            // Re-evaluated right after the operation is started, before its result arrives.
            // OnMarkAllAsReadCompleted re-evaluates again when the completion event fires.
            MarkAllAsReadCommand.RaiseCanExecuteChanged();
		}

        #endregion Private Methods
    }
}
