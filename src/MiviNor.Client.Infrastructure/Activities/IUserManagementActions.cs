/*
 * Declares user management entry points, with an overload that opens a given UserManagementPane.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IUserManagementActions
    {
        void ShowUserManagement();

        /// <summary>
        /// comingFromObject is optional and defaults to null.
        /// </summary>
        void ShowUserManagement(UserManagementPane pane,
            NotifyObject comingFromObject = null);
    }
}
