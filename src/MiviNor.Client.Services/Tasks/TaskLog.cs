/*
 * Writes log entries through ToolClient inside Execute, either as a context with a message or as a
 * context with an exception.
 */
using System;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskLog : TaskToolSelection
	{
        public TaskLog (
          IApplicationObjectsProvider applicationObjectsProvider, 
          Action completedHandler = null,
		    Action<Exception> exceptionHandler = null)
		    : base(applicationObjectsProvider, completedHandler, exceptionHandler, null)
		    {
		  }

        public void Run(string context, string str)
        {
            Execute(() => { ToolClient.Log(context, str); });
        }

        public void Run(string context, Exception ex)
        {
            // The exception is flattened to its message, " trace: " and its stack trace, for
            // example "Timeout trace: at ...". ex must not be null.
            Execute(() => { ToolClient.Log(context, ex.Message + " trace: " + ex.StackTrace); });
        }
    }
}
