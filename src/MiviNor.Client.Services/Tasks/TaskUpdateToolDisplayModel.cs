/*
 * Runs a caller-supplied display-model update inside Execute. The class does no work of its own
 * beyond forwarding the arguments.
 */
using System;
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskUpdateToolDisplayModel : TaskToolSelection
	{
		private readonly Action<IEnumerable<long>, double, IApplicationSettings> _updateToolDisplayModel;
		
		public TaskUpdateToolDisplayModel(
			IApplicationObjectsProvider applicationObjectsProvider, 
			Action<IEnumerable<long>, double, IApplicationSettings> updateToolDisplayModel,
			Action completedHandler = null, 
			Action<Exception> exceptionHandler = null,
			IApplicationSettings applicationSettings = null)
            : base(applicationObjectsProvider, completedHandler, exceptionHandler, applicationSettings)
		{
			_updateToolDisplayModel = updateToolDisplayModel;
		}

        /// <summary>
        /// Forwards the object ids and the triangulation coefficient, together with AppSettings as
        /// read when the action runs, to the delegate given at construction. That delegate must not
        /// be null.
        /// </summary>
        public void UpdateToolDisplayModel(IEnumerable<long> objectIds, double triangulationCoeff)
		{
			Execute(() => {
				_updateToolDisplayModel(objectIds, triangulationCoeff, AppSettings);
            });
        }
    }
}
