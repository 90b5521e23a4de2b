namespace MiviNor.Interface.PurchasingAccount
{
	/// <summary>
	/// Extended Jaldetia User Info.
	/// </summary>
	public interface IJaldetiaUserInfoExt
	{
		/// <summary>
		/// Gets Jaldetia saved user id.
		/// </summary>
		/// <value>The Jaldetia saved user id.</value>
		int JaldetiaUserId { get; }

		/// <summary>
		/// Gets user name (email) for login for this account.
		/// </summary>
		/// <value>user name email for login.</value>
		string UserName { get; }

		/// <summary>
		/// Gets the first name of user from Jaldetia
		/// </summary>
		/// <value>The first name of user from Jaldetia.</value>
		string FirstName { get; }

		/// <summary>
		/// Gets the last name of user from Jaldetia
		/// </summary>
		/// <value>The last name of the  user from Jaldetia.</value>
		string LastName { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IJaldetiaUserInfoExt"/> is selected.
		/// </summary>
		/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
		bool IsSelected { get; set; }

		/// <summary>
		/// Gets user name - display text.
		/// </summary>
		/// <value>The name - display text.</value>
		string DisplayText { get; }
	}
}
