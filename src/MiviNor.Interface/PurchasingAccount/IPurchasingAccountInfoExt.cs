namespace MiviNor.Interface.PurchasingAccount
{
	using System.Collections.Generic;
	using DataContractsInterface.PurchasingAccount;
	using Enumerations.Enum;
	using Enumerations.Shop;

	/// <summary>
	/// Interface for the extended purchasing account information.
	/// </summary>
	public interface IPurchasingAccountInfoExt
	{
		/// <summary>
		///  Gets unique ID for this object. Must not change since object was constructed.
		///  MUST NOT be datamodel object id!
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Gets the appropriate type for this account
		/// </summary>
		/// <value>The type ot account.</value>
		PurchasingAccountType Type { get; }

		/// <summary>
		/// Gets or sets a display name for this account.
		/// </summary>
		/// <value> A display name for this account.</value>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this account is used by default.
		/// </summary>
		/// <value><c>true</c> if this account is the default; otherwise, <c>false</c>.</value>
		bool IsDefault { get; set; }

		/// <summary>
		/// Gets brands that are restricted for use for the account.
		/// </summary>
		/// <value>Brands that are restricted for use for the account.</value>
		List<Brand> RestrictedToBrands { get; }

		/// <summary>
		/// Gets or sets the source purchasing account info.
		/// </summary>
		/// <value>The source purchasing account info.</value>
		IPurchasingAccountInfo SourcePurchasingAccountInfo { get; set; }

		/// <summary>
		/// Gets a value indicating whether user input is complete to make a call for this account,
		/// for example by calling a connection check, a price check, an add to cart, etc.
		/// </summary>
		/// <value><c>true</c> if user input is complete; otherwise, <c>false</c>.</value>
		bool IsUserInputComplete { get; }

		/// <summary>
		/// Gets a value indicating whether users can edit the account.
		/// </summary>
		/// <value><c>true</c> if user can edit account; otherwise, <c>false</c>.</value>
		bool IsEditable { get; }

		/// <summary>
		///  Gets or sets a value indicating whether this instance is for custom tool.
		/// </summary>
		/// <value><c>true</c> if this instance is for custom tool; otherwise, <c>false</c>.</value>
		bool IsForCustomTool { get; set; }
	}
}
