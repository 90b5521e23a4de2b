using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Controller for Standard User
    /// </summary>
    /// <seealso cref="IUserNotification" />
    /// <seealso cref="IDataChangeNotification" />
    public class UserController : IUserNotification, IDataChangeNotification, IUserManagementActions
    {
        private readonly IActivity _activity;
        #region Protected Fields
        private UserManagementViewModel _userManagementViewModel;
        private readonly IApplicationContext _context;

        #endregion
        #region Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UserController" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public UserController(IApplicationContext context)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
        }
        #endregion
        #region IDateChangeNotification Interface

        /// <summary>
        /// Updates the navigation and the title job when the current job changes.
        /// </summary>
        /// <param name="previousJob">The previous job.</param>
        /// <param name="currentJob">The current job.</param>
        public void CurrentJobChangedNotification(IJob previousJob, IJob currentJob)
        {
            // Navigation is refreshed for every change, including temporary jobs; a null job
            // passes null history to the view.
            _activity.ControllerView.UpdateNavigation(currentJob?.CurrentNavigationHistory);
            // Only a real, persistent job is shown in the title bar; null, TempJob and MyToolJob
            // instances all clear it, so adding another transient job type means extending this
            // check.
            if (currentJob != null && !(currentJob is TempJob) && !(currentJob is MyToolJob))
            {
                _activity.TitleActions.Job = currentJob;
            }
            else
            {
                _activity.TitleActions.Job = null;
            }
        }

        #endregion

        #region IUserNotification Interface

        /// <summary>
        /// Users the pointer changed notification.
        /// </summary>
        /// <param name="user">The user.</param>
        public void UserPointerChangedNotification(IUser user)
        {
            // A null user or a user without a pointer is ignored.
            if (user?.Pointer == null)
                return;

            // The management screen opens only when the pointer itself is a user and someone is
            // signed in, so signing out never opens it.
            if (user.Pointer is IUser && _context.GetUser() != null)
            {
                ShowUserManagement();
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Shows the user management.
        /// </summary>
        public void ShowUserManagement()
        {
            // A fresh view model is built on every call, replacing the previous one, so no pane
            // state carries over between openings.
            _userManagementViewModel = new UserManagementViewModel(_context);
            _activity.TaskMenuBar.SetActiveUserAccountMenu();
            // The screen always opens on the general information pane.
            _activity.ApplicationActions.ChangeActivityAreaViewModel(_userManagementViewModel, new UserDisplayParams(UserManagementPane.GeneralInformation), false);
        }

        /// <summary>
        /// Shows the user management.
        /// </summary>
        /// <param name="pane">The pane.</param>
        /// <param name="comingFromObject">The coming from object.</param>
        public void ShowUserManagement(UserManagementPane pane, NotifyObject comingFromObject)
        {
            // The originating object is passed to the view model along with the context, unlike
            // the parameterless overload.
            _userManagementViewModel = new UserManagementViewModel(_context, comingFromObject);
            _activity.TaskMenuBar.SetActiveUserAccountMenu();
            _activity.ApplicationActions.ChangeActivityAreaViewModel(_userManagementViewModel, new UserDisplayParams(pane), false);
        }

        #endregion
    }
}
