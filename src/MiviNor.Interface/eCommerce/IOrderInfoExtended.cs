namespace MiviNor.Interface.eCommerce
{
	using DataContractsInterface.eCommerce;
	using PurchasingAccount;

	/// <summary>
	/// Extended order information.
	/// </summary>
	public interface IOrderInfoExtended : IOrderInfo
	{
		/// <summary>
		/// Gets the owner of the order.
		/// </summary>
		/// <value>The order owner.</value>
		IUser Owner { get; }

		/// <summary>
		/// Gets or sets the extended purchasing account information.
		/// </summary>
		/// <value>The purchasing account info ext.</value>
		IPurchasingAccountInfoExt PurchasingAccountInfoExt { get; set; }
	}
}
