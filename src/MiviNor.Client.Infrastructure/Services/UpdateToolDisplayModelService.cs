/*
 * Starts a display-model update for tool objects. It builds a TaskUpdateToolDisplayModel around
 * the shared application objects provider and the caller's callbacks and settings, then passes it
 * the object ids and triangulation coefficient.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;

namespace MiviNor.Client.Infrastructure.Services
{
    internal class UpdateToolDisplayModelService
    {
        public void UpdateModel(IEnumerable<long> objectIds,
            double triangulationCoeff,
            IToolSelectionClient toolSelectionClient,
            Action<IEnumerable<long>, double, IApplicationSettings> updateModelCallback,
            Action completionCallback,
            IApplicationSettings applicationSettings)
        {
            // Each call builds a new task, so no state carries over from one call to the next.
            var task = new TaskUpdateToolDisplayModel(ApplicationObjectsProvider.Instance, updateModelCallback, completionCallback, null, applicationSettings);
            task.UpdateToolDisplayModel(objectIds, triangulationCoeff);
        }
    }
}
