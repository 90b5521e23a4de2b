/*
 * Completes a login from a given session. Run stores the session, fires the OnTreeRead hook,
 * checks the server's compatibility version and then reports a signed-in session to the success
 * handler. No objects provider reaches the base, so ToolClient is null in this class.
 */
using System;

using MiviNor.Common.Core.Exceptions;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Tasks
{
	public class TaskLogin : TaskToolSelection
	{
		private IVersionInformation _webServiceVersionInfo;
		
		public IVersionInformation WebServiceVersionInfo => _webServiceVersionInfo;
		
		public Action OnTreeRead { get; set; }  // hook.

		private readonly Action<ISession> _loggedInSuccessHandler;

        public TaskLogin(
			Action<ISession> loggedInSuccessHandler,
			Action completedHandler = null, 
			Action<Exception> exceptionHandler = null, 
			IApplicationSettings applicationSettings = null)
				: base(null, completedHandler, exceptionHandler, applicationSettings)
		{
			_loggedInSuccessHandler	= loggedInSuccessHandler;
		}

		/// <summary>
		/// Returns "?" until Run has read version information from the session.
		/// </summary>
		public string WebServiceBuildVersion => (_webServiceVersionInfo != null ? _webServiceVersionInfo.ServerVersion : "?");

	    public bool IsLoggedIn => Session != null && Session.Status == SessionStatus.SignedIn;

	    public void Run(ISession session)
		{
			Execute(() => {
				Session = session;
				OnTreeRead?.Invoke();
				// Session.Info is read directly, so the session passed to Run must not be null.
				_webServiceVersionInfo = Session.Info.VersionInformation;
				if (_webServiceVersionInfo != null)
				{
					// A mismatch throws before the success handler runs, so an incompatible server
					// never reports a login. When version information is missing, the check is
					// skipped.
					if ("3.5.1.1" != _webServiceVersionInfo.ClientServerCompatibilityVersion)
					{
						throw new IncompatibleRemoteServiceException();
					}
				}
				if (Session != null && Session.Status == SessionStatus.SignedIn)
				{
					// The success handler is invoked without a null check and must be supplied.
					_loggedInSuccessHandler(Session);
				}
			});
		}
	}
}
