using System;

using MiviNor.Interface;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
	/// <summary>
	/// Base class for tasks that reach the server through an IToolSelectionClient resolved from the
	/// provider.
	/// </summary>
	public abstract class TaskToolSelection : TaskBase
	{
		protected ISession Session;

        /// <summary>
        /// Resolved again on every access. It is null when no provider is given, as with TaskLogin
        /// and TaskGeneric, so ToolClient.MiviNorClient throws NullReferenceException there.
        /// </summary>
        protected IToolSelectionClient ToolClient
		{
			get
			{
				if(_applicationObjectsProvider != null)
					return _applicationObjectsProvider.Get<IToolSelectionClient>();
				else
					return null;
			}
		}
		
        readonly IApplicationObjectsProvider _applicationObjectsProvider;

        protected TaskToolSelection(
			IApplicationObjectsProvider applicationObjectsProvider,
			Action completedHandler, 
			Action<Exception> exceptionHandler, IApplicationSettings applicationSettings)
				: base(applicationSettings, completedHandler, exceptionHandler)
		{
			_applicationObjectsProvider	= applicationObjectsProvider;
		}
	}
}
