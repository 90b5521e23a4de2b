namespace MiviNor.Interface.PurchasingAccount
{
	using System.ComponentModel;

	/// <summary>
	/// Extended Jaldetia customer info.
	/// </summary>
	public interface IJaldetiaCustomerAccountInfoExt : IPurchasingAccountInfoExt
	{
		/// <summary>
		/// Gets or sets ship to code
		/// </summary>
		/// <value>Ship to.</value>
		string ShipTo { get; set; }

		/// <summary>
		/// Gets or sets sold to code.
		/// </summary>
		/// <value>Sold to.</value>
		string SoldTo { get; set; }

		/// <summary>
		/// Gets or sets the sales organization
		/// </summary>
		string SalesOrg { get; set; }

		/// <summary>
		/// Gets or sets name of the ship to code.
		/// </summary>
		/// <value>Ship to name.</value>
		string ShipToName { get; set; }

		/// <summary>
		/// Gets or sets name of the sold to code.
		/// </summary>
		/// <value>Sold to name.</value>
		string SoldToName { get; set; }

		/// <summary>
		/// If Jaldetia returned an error at the last attempt to connect.
		/// </summary>
		/// <value>The validity state of the account.</value>
		bool? IsValid { get; set; }

		/// <summary>
		/// Jaldetia User Info Selectable By The User.
		/// </summary>
		/// <value>The Jaldetia users to be selected..</value>
		BindingList<ISelectableObject<IJaldetiaUserInfoExt>> JaldetiaUserInfos { get; }
	}
}
