namespace MiviNor.Interface.eCommerce
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.eCommerce;

	/// <summary>
	/// Extended order item information.
	/// </summary>
	public interface IOrderItemInfoExtended : IOrderItemInfo, IDatabaseObject
	{
		/// <summary>
		/// Gets the order owner.
		/// </summary>
		/// <value>The order owner.</value>
		IOrder Owner { get; }

		/// <summary>
		/// Gets the catalog item object ids.
		/// </summary>
		/// <value>The catalog item object ids.</value>
		List<long> CatalogItemObjectIds { get; }

		/// <summary>
		/// Gets or sets the total price.
		/// </summary>
		/// <value>The total price.</value>
		decimal TotalPrice { get; set; }
	}
}
