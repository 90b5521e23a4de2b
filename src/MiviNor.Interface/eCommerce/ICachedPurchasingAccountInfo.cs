namespace MiviNor.Interface.eCommerce
{
	using DataContractsInterface.eCommerce;
	using PurchasingAccount;

	/// <summary>
	/// Cached purchasing account information.
	/// </summary>
	public interface ICachedPurchasingAccountInfo
	{
		/// <summary>
		/// Gets the customer account information.
		/// </summary>
		/// <value>The customer account information.</value>
		IJaldetiaCustomerAccountInfoExt CustomerAccountInfoExt { get; }

		/// <summary>
		/// Gets the user name.
		/// </summary>
		/// <value>The user name.</value>
		string UserName { get; }

		/// <summary>
		/// Gets the password.
		/// </summary>
		/// <value>The password.</value>
		string Password { get; }

		/// <summary>
		/// Gets a value indicating whether this instance is internal.
		/// </summary>
		/// <value><c>true</c> if this instance is internal; otherwise, <c>false</c>.</value>
		bool IsInternal { get; }

		/// <summary>
		/// Gets the recipient information.
		/// </summary>
		/// <value>The recipient information.</value>
		IRecipientInfo RecipientInfo { get; }

		/// <summary>
		/// Gets the shipping address.
		/// </summary>
		/// <value>The shipping address.</value>
		IShippingAddress ShippingAddress { get; }
	}
}
