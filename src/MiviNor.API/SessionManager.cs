using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
    /// <summary>
    /// SessionManager class exposes all session provided services to clients like Mfg Mill. It manages all session and take 
    /// provides all minuities of maintaining one instance of session.
    /// </summary>
    public class SessionManager : ISessionManager
    {
        private readonly ISessionHandler _sessionHandler;

        /// <summary>
        /// Constructor that is called by the ApiFactory
        /// </summary>
        /// <param name="sessionHandler">The sessionHandler</param>
        public SessionManager(ISessionHandler sessionHandler)
        {
            _sessionHandler = sessionHandler;
        }

        /// <summary>
        /// Open the new session in Mfg Mill operation.
        /// </summary>
        /// <returns>Session instance</returns>
        public ISession OpenSession()
        {
            // Neither credentials nor an authenticated user are passed, so the session starts with
            // both null.
            return new Session(_sessionHandler, null, null);
        }
        public ISession OpenSession(ICredentials credentials)
        {
            return new Session(_sessionHandler, credentials, null);
        }

        /// <summary>
        /// Only the authenticated user is passed; credentials stay null for this overload.
        /// </summary>
        public ISession OpenSession(DataContractsInterface.IAuthenticatedUser authenticatedUser)
        {
            return new Session(_sessionHandler, null, authenticatedUser);
        }

        /// <summary>
        /// Close the given session in the Mfg Mill operation
        /// </summary>
        /// <param name="openSession">ISession instance</param>
        public void CloseSession(ISession openSession)
        {
            // A session that is already closed is left as it is, so calling this twice is harmless
            // and Close is not called again.
            if (Enumerations.Constants.SessionStatus.Closed == openSession.Status)
            {
                return;
            }

            // Close returns nothing, so a failed close is not reported to the caller.
            openSession.Close(true);
        }
    }
}
