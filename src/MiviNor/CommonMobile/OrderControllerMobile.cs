using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Interface.eCommerce;

namespace MiviNor.CommonMobile
{
	/// <summary>
	/// Mobile order controller; the shopping cart screens share the order details view model it
	/// holds.
	/// </summary>
	public class OrderControllerMobile : OrderController
	{
		private readonly IApplicationContext _context;

		public OrderControllerMobile(IApplicationContext context, CompositionContainer container) : base(context, container)
		{
			_context = context;
		}

		/// <summary>
		/// Replaces the held order details view model with one for this order; the previous one is
		/// unhooked first so it stops reacting to events.
		/// </summary>
		public void ShowShoppingCartMobile(IOrder order)
		{
			_orderDetailsViewModel?.UnhookEvents();
			_orderDetailsViewModel = new OrderDetailsViewModel(_context, order, null, false);
		}
	}
}
