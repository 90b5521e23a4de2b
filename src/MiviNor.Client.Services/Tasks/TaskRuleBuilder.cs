/*
 * Abstract base for rule-builder tasks. It keeps the rule builder client, and optionally a tool
 * selection client, for subclasses, while TaskBase receives the settings and handlers.
 */
using System;

using MiviNor.Client.Services.Proxy;

using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
	public abstract class TaskRuleBuilder : TaskBase
	{
		/// <summary>
		/// Unlike the ToolClient property of TaskToolSelection, both clients here are plain fields
		/// set once by a constructor. The first constructor leaves ToolClient null.
		/// </summary>
		protected IRuleBuilderClient RuleClient;
        protected IToolSelectionClient ToolClient;

		protected TaskRuleBuilder(
			IRuleBuilderClient ruleClient,
			Action completedHandler, 
			Action<Exception> exceptionHandler, 
			IApplicationSettings appSettings)
		: base(appSettings, completedHandler, exceptionHandler)
		{
			RuleClient	= ruleClient;
		}

        protected TaskRuleBuilder(
            IRuleBuilderClient ruleClient,
            IToolSelectionClient toolClient,
            Action completedHandler,
            Action<Exception> exceptionHandler,
            IApplicationSettings appSettings)
            : base(appSettings, completedHandler, exceptionHandler)
        {
            RuleClient = ruleClient;
            ToolClient = toolClient;
        }
    }
}
