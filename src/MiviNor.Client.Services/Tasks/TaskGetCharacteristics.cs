/*
 * Fetches the characteristics for an application id from the tool product service and hands the
 * list to a callback given at construction.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskGetCharacteristics : TaskToolSelection
	{
		/// <summary>
		/// The constructor takes an Action over IEnumerable, which fits this IList-typed field
		/// because Action is contravariant in its parameter.
		/// </summary>
		private readonly Action<IList<IEntityIdNamePair>> _foundItemHandler;
		
		public TaskGetCharacteristics(
			IApplicationObjectsProvider applicationObjectsProvider,
			Action<IEnumerable<IEntityIdNamePair>> foundItemHandler, 
			Action completedHandler = null,
			Action<Exception> exceptionHandler = null,
			IApplicationSettings applicationSettings = null)
                : base (applicationObjectsProvider, completedHandler, exceptionHandler, applicationSettings)
		{
			_foundItemHandler = foundItemHandler;
		}

        public void Run(string applicationId)
        {
            Execute(() => {
                IList<IEntityIdNamePair> characteristics = ToolClient.MiviNorClient.ToolProductServiceClient.GetCharacteristics(AppSettings, applicationId);
                // With a null handler, the list is still fetched and then discarded.
                _foundItemHandler?.Invoke(characteristics);
            });
        }
    }
}
