/*
 * Opens a session with no input, from credentials, or from an authenticated user, and closes a
 * session that was opened earlier.
 */
namespace MiviNor.Interface.ApiManagers
{
    using DataContractsInterface;

    public interface ISessionManager
    {
        ISession OpenSession();
        ISession OpenSession(ICredentials credentials);
        void CloseSession(ISession openSession);
        ISession OpenSession(IAuthenticatedUser user);
    }
}
