using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    /// <summary>
    /// Gives access to the current session and logged-in user.
    /// </summary>
    public interface IAuthenticationService
    {
        /// <summary>
        /// The currently logged in user.
        /// </summary>
        ISession Session { get; }

        /// <summary>
        /// The current user that is logged in.
        /// </summary>
        /// <returns></returns>
        IUser GetCurrentUser();

        /// <summary>
        /// Is there a user logged in?
        /// </summary>
        /// <returns></returns>
        bool IsCurrentUserLoggedIn();
    }
}
