/*
 * Shows the current user's workgroup and lets the user invite members or leave. Each server call
 * goes through ExecuteAsync without cancellation. The load and a successful leave both end in
 * ShowWorkGroup, which rebuilds Members and IsLeaveWorkGroupVisible from one workgroup info, or
 * from none. Invitations are handed to the activity's workgroup actions and followed by a reload;
 * leaving asks for confirmation first, then clears the user's workgroup id locally on success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.ViewModels.Client
{
    /// <summary>
    /// The current user's workgroup: its members, inviting someone and leaving it. Entering the
    /// page loads the workgroup in the background.
    /// </summary>
    public class UserWorkGroupViewModel : AsyncEnabledViewModel, IViewEnterOrLeave
    {
        private readonly IActivity _activity;
        private readonly IContext _context;
        private readonly Func<string, string, bool> _confirmUserActionFunc;
        private readonly Action<string, string, ImageSource, bool> _showNotificationAction;
        /// <summary>
        /// Starts empty, so the view has a list to bind to before the first load finishes.
        /// </summary>
        private ObservableCollection<WorkgroupMemberInfo> _members = new ObservableCollection<WorkgroupMemberInfo>();
        private bool _isLeaveWorkGroupVisible;
        private ICommand _inviteMemberCommand;
        private ICommand _leaveWorkGroupCommand;

        /// <summary>
        /// Callers may pass their own confirmation and notification delegates; otherwise the
        /// MessageHelper ones are used.
        /// </summary>
        public UserWorkGroupViewModel(IActivity activity, IContext context, Func<string, string, bool> confirmUserAction = null, Action<string, string, ImageSource, bool> showNotificationAction = null)
        {
            _activity = activity;
            _context = context;
            // When no delegate is given, the MessageHelper methods are used; they have the same
            // parameter shapes.
            _confirmUserActionFunc = confirmUserAction ?? MessageHelper.ConfirmUserRequest;
            _showNotificationAction = showNotificationAction ?? MessageHelper.ShowNotification;
        }

        public ObservableCollection<WorkgroupMemberInfo> Members
        {
            get { return _members; }
            private set { SetProperty(ref _members, value, () => Members); }
        }

        /// <summary>
        /// Only a member who does not own the workgroup can leave it.
        /// </summary>
        public bool IsLeaveWorkGroupVisible
        {
            get { return _isLeaveWorkGroupVisible; }
            private set { SetProperty(ref _isLeaveWorkGroupVisible, value, () => IsLeaveWorkGroupVisible); }
        }

        public ICommand InviteMemberCommand
        {
            get { return _inviteMemberCommand ?? (_inviteMemberCommand = new SimpleCommand(OnInviteMember)); }
        }

        public ICommand LeaveWorkGroupCommand
        {
            get { return _leaveWorkGroupCommand ?? (_leaveWorkGroupCommand = new SimpleCommand(OnLeaveWorkGroup)); }
        }

        public void Enter(object obj)
        {
            // Each entry reloads the workgroup, so returning to the page shows its current state.
            LoadWorkGroup();
        }

        /// <summary>
        /// There is nothing to stop here, because the loads run with CancellationToken.None.
        /// </summary>
        public void Leave()
        {
        }

        private IWorkgroupDataProvider Provider
        {
            // The provider is looked up from the context on each use rather than kept.
            get { return _context.GetProvider<IWorkgroupDataProvider>(); }
        }

        private void LoadWorkGroup()
        {
            // A null result, or one without workgroup info, is shown as no workgroup with an empty
            // member list.
            ExecuteAsync(CancellationToken.None, () => Provider.GetCurrentUserWorkgroup(), (token, result) => ShowWorkGroup(result?.WorkgroupInfo), Resource.LoadingWorkGroup);
        }

        /// <summary>
        /// A sent invitation shows up as a pending member, so the workgroup is loaded again.
        /// </summary>
        private void OnInviteMember(object obj)
        {
            if (_activity.WorkGroupActions.InviteUserInWorkGroup())
            {
                LoadWorkGroup();
            }
        }

        private void OnLeaveWorkGroup(object obj)
        {
            // Declining the confirmation ends here, with no server call.
            if (!_confirmUserActionFunc(Resource.LeaveWorkGroup, Resource.Workgroup))
                return;

            ExecuteAsync(CancellationToken.None, () => Provider.LeaveWorkgroup(), (token, result) =>
            {
                // A null result counts as a failure.
                if (result != null && result.Success)
                {
                    // The local user is updated directly, without a reload, and the page is
                    // emptied as if there were no workgroup.
                    _context.GetUser().WorkgroupId = null;
                    ShowWorkGroup(null);
                }
                else
                {
                    // On a null result, the notification gets a null message.
                    _showNotificationAction(Resource.Workgroup, result?.ErrorMessage, null, false);
                }
            }, Resource.LeavingWorkgroup);
        }

        private void ShowWorkGroup(IWorkgroupInfo workgroupInfo)
        {
            // For example, with three members returned, Members holds three new
            // WorkgroupMemberInfo rows; with no info, it is an empty list.
            var members = workgroupInfo?.Members ?? new System.Collections.Generic.List<IWorkgroupMemberInfo>();
            Members = new ObservableCollection<WorkgroupMemberInfo>(members.Select(m => new WorkgroupMemberInfo(m)));

            var userId = _context.GetUser().Info.Id;
            // The user must appear among the members with a status other than Owner. An owner, or
            // a user not found in the list, gets no leave option.
            IsLeaveWorkGroupVisible = members.Any(m => m.UserId == userId && m.Status != WorkgroupUserStatus.Owner);
        }
    }
}
