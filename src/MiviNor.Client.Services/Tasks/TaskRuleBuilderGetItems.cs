/*
 * Looks up the items below a given item through the rule builder client and reports them one at a
 * time.
 */
using System;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Serializable.Types;
using MiviNor.Enumerations.Constants;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskRuleBuilderGetItems : TaskRuleBuilder
	{
		/// <summary>
		/// Receives each found item separately rather than the whole list.
		/// </summary>
		private readonly Action<ItemBase> _foundItemHandler;
		
		public TaskRuleBuilderGetItems(
            IRuleBuilderClient ruleClient, 
            Action<ItemBase> foundItemHandler,
            Action completedHandler = null, 
            Action<Exception> exceptionHandler = null,
			IApplicationSettings applicationSettings = null)
            : base(ruleClient, completedHandler, exceptionHandler, applicationSettings)
		{
			_foundItemHandler = foundItemHandler;
        }

		public void Run(ItemBase item, QueryString filter = null, ItemType itemType = ItemType.Other)
		{
		    Execute(() =>
		    {
		        var itemBases = RuleClient.FindItems(item);
		        // The handler is called once per returned item, in the order returned, and never
		        // when the result is empty. The handler must not be null.
		        foreach (var itemBase in itemBases)
		        {
		            _foundItemHandler(itemBase);
		        }
            });
		}
    }
}
