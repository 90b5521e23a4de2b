/*
 * Opens the window for inviting a user into a workgroup and reports whether the invitation was
 * sent. The view comes from the composition container, and the view model is built inside the
 * dispatcher call, replacing and closing any earlier one.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public class WorkGroupController : ControllerBase, IWorkGroupActions
    {
        private Action<Exception> _exceptionHandler;
        private readonly IApplicationContext _context;
        private readonly CompositionContainer _container;
        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;

        private InviteUserInWorkGroupViewModel _inviteUserInWorkGroupViewModel;

        public WorkGroupController(IApplicationContext context, CompositionContainer container)
        {
            _context = context;
            _container = container;
            _activity = _context.GetControllerActivity();
            _dispatcherContext = _context.Get<IDispatcherContext>();
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
            _exceptionHandler = exceptionHandler;
        }

        public bool InviteUserInWorkGroup()
        {
            _dispatcherContext.Invoke(false, () =>
            {
                var inviteContactInWorkGroupView = _container.GetExportedValue<IInviteContactInWorkGroupView>();
                // An earlier invite window is closed before its view model is replaced.
                if (_inviteUserInWorkGroupViewModel != null)
                    _inviteUserInWorkGroupViewModel.Close();
                var appConfiguration = _context.GetApplicationConfiguration();
                _inviteUserInWorkGroupViewModel = new InviteUserInWorkGroupViewModel(_context,
                    inviteContactInWorkGroupView, appConfiguration.AppIdentity.PrivateLabel);
            });
            // If no view model exists after the dispatcher call, false is returned and no window
            // is shown.
            if (_inviteUserInWorkGroupViewModel == null)
                return false;
            _inviteUserInWorkGroupViewModel.ShowWindow();
            // Returns the view model's sent flag as read once ShowWindow has returned.
            return _inviteUserInWorkGroupViewModel.IsInviteToJoinWgSentSuccessfully;
        }
    }
}
