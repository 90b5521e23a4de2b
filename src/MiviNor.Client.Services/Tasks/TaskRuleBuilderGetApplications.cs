/*
 * Lists application properties from the rule engine service inside Execute and passes them to the
 * callback given at construction.
 */
using System.Collections.Generic;
using System;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Tasks
{
	public class TaskRuleBuilderGetApplications : TaskRuleBuilder
	{
		private readonly Action<IEnumerable<IEntityIdNamePair>> _itemsFoundHandler;
		
		public TaskRuleBuilderGetApplications(
            IRuleBuilderClient ruleClient, 
            Action<IEnumerable<IEntityIdNamePair>> itemsFoundHandler,
            Action completedHandler = null, 
            Action<Exception> exceptionHandler = null,
            IApplicationSettings appSettings = null)
            : base(ruleClient, completedHandler, exceptionHandler, appSettings)
		{
			_itemsFoundHandler = itemsFoundHandler;
        }

        public void Run()
        {
            Execute(() => {
                var itemBases = RuleClient.RuleEngineServiceClient.ListApplicationProperties(AppSettings);
                // With a null handler, the listing still runs and its result is discarded.
                _itemsFoundHandler?.Invoke(itemBases);
            }); 
        }		
    }
}
