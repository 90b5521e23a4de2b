/*
 * Supplies a tool-selection task whose feed-and-speed lookup ignores its assembly and model
 * arguments and yields no data, while the constructor only forwards the provider, handlers and
 * settings to TaskToolSelection.
 */
using System;
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskGetFeedAndSpeeds : TaskToolSelection
    {
        /// <summary>
        /// The completion and exception handlers and the settings are optional; when omitted, null
        /// is passed to the base task as is.
        /// </summary>
        public TaskGetFeedAndSpeeds(
            IApplicationObjectsProvider applicationObjectsProvider, 
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null,
            IApplicationSettings applicationSettings = null)
            :base (applicationObjectsProvider, completedHandler, exceptionHandler, applicationSettings)
        {
        }

        /// <summary>
        /// This always returns null and never contacts the server, so callers must handle a null
        /// list.
        /// </summary>
        public IList<IFeedAndSpeedInfo> GetFeedAndSpeedInformation(IToolAssembly assembly, IFeedsAndSpeedsDataModel feedsAndSpeedsModel)
        {
			return null;
        }
    }
}
