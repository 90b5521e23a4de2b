namespace MiviNor.Interface.PurchasingAccount
{
	/// <summary>
	/// Extended Jaldetia customer info.
	/// </summary>
	public interface IRalteViaAccountInfoExt : IPurchasingAccountInfoExt
	{
		/// <summary>
		/// If Jaldetia returned an error at the last attempt to connect.
		/// </summary>
		/// <value>The validity state of the account.</value>
		bool? IsValid { get; set; }

		/// <summary>
		/// If the account is Internal or External (Customer).
		/// </summary>
		/// <value><c>true</c> if the account is internal; otherwise, <c>false</c>.</value>
		bool IsInternal { get; set; }

		/// <summary>
		/// If the account is Internal or External (Customer) and we received back the default Sales Org
		/// </summary>
		/// <value>The default sales organization.</value>
		string DefaultSalesOrg { get; set; }
	}
}
