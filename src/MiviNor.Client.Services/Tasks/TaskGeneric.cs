/*
 * Runs an arbitrary action through the inherited Execute. No objects provider is passed to the
 * base, so ToolClient returns null in this class.
 */
using System;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskGeneric : TaskToolSelection
    {
        public TaskGeneric(
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null,
            IApplicationSettings applicationSettings = null)
            :base (null, completedHandler, exceptionHandler, applicationSettings)
        {
        }

        public void Run(Action action)
        {
            Execute(action);
        }
    }
}
