/*
 * Reads the current session from ApplicationObjectsProvider on every access and derives the user
 * and the login state from it. With no session there is no user and nobody counts as logged in,
 * and a guest user also counts as not logged in.
 */
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
	public class AuthenticationService : IAuthenticationService
	{
		public ISession Session
		{
			get { return ApplicationObjectsProvider.Instance.Get<ISession>(); }
		}

		public IUser GetCurrentUser()
		{
			if (Session == null)
				return null;

			return Session.Info.User;
		}

		public bool IsCurrentUserLoggedIn()
		{
			if (Session == null)
				return false;

			return !Session.Info.User.IsGuest;
		}
	}
}
