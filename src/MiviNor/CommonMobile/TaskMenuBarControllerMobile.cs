/*
 * Mobile task menu bar controller that lets the base change the shopping cart menu's visibility or
 * item count first, then publishes a shopping cart update event so hub subscribers see the already
 * updated state.
 */
using MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers;
using MiviNor.MobilePresenters.Events;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.CommonMobile
{
	public class TaskMenuBarControllerMobile : TaskMenuBarController
	{
		public TaskMenuBarControllerMobile(IApplicationContext context) : base(context)
		{
		}

		public override void HideShoppingCartMenu()
		{
			base.HideShoppingCartMenu();
			EventAggregator.Hub.Publish(new OnShoppingCartUpdatedEvent(this));
		}

		public override void ShowShoppingCartMenu()
		{
			base.ShowShoppingCartMenu();
			EventAggregator.Hub.Publish(new OnShoppingCartUpdatedEvent(this));
		}

		/// <summary>
		/// The count defaults to zero when a caller omits it.
		/// </summary>
		public override void UpdateShoppingCartToolsCount(int itemCount = 0)
		{
			base.UpdateShoppingCartToolsCount(itemCount);
			EventAggregator.Hub.Publish(new OnShoppingCartUpdatedEvent(this));
		}
	}
}
