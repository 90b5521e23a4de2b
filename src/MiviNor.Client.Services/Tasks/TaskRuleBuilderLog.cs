/*
 * Writes log entries through the rule builder client inside Execute, passing null settings to the
 * base.
 */
using System;
using MiviNor.Client.Services.Proxy;

namespace MiviNor.Client.Services.Tasks
{
	public class TaskRuleBuilderLog : TaskRuleBuilder
	{
		public TaskRuleBuilderLog(
            IRuleBuilderClient ruleClient,
            Action completedHandler = null, 
            Action<Exception> exceptionHandler = null)
            : base(ruleClient, completedHandler, exceptionHandler, null)
		{
		}

        public void Run(string context, string str)
        {
            Execute(() => { RuleClient.Log(context, str); });
        }

        public void Run(string context, Exception ex)
        {
            // The exception becomes one string: its message, then " trace: ", then its stack
            // trace. ex must not be null.
            Execute(() => { RuleClient.Log(context, ex.Message + " trace: " + ex.StackTrace); });
        }
    }
}
