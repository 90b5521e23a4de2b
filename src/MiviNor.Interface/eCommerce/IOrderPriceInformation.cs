namespace MiviNor.Interface.eCommerce
{
	using System.Collections.Generic;
	using DataContractsInterface.eCommerce;

	/// <summary>
	/// Interface that contains fresh price and availability
	/// </summary>
	public interface IOrderPriceInformation
	{
		/// <summary>
		/// Gets the order id.
		/// </summary>
		/// <value>The order id.</value>
		long OrderId { get; }

		/// <summary>
		/// Gets or sets the total.
		/// </summary>
		/// <value>The total.</value>
		decimal Total { get; set; }

		/// <summary>
		/// Gets or sets the subtotal.
		/// </summary>
		/// <value>The subtotal.</value>
		decimal Subtotal { get; set; }

		/// <summary>
		/// Gets or sets the taxes.
		/// </summary>
		/// <value>The taxes.</value>
		decimal Taxes { get; set; }

		/// <summary>
		/// Gets or sets the shipping costs.
		/// </summary>
		/// <value>The shipping costs.</value>
		decimal ShippingCosts { get; set; }

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>The currency.</value>
		string Currency { get; set; }

		/// <summary>
		/// Gets or sets the order items price and availability information.
		/// </summary>
		/// <value>The order items price information.</value>
		Dictionary<long, IPriceAndAvailability> OrderItemsPriceInformation { get; set; }
	}
}
