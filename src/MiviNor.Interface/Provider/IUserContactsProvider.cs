namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.User;

	/// <summary>
	/// Provides the contacts of the current user.
	/// </summary>
	public interface IUserContactsProvider : IDataServiceProvider
	{
		/// <summary>
		/// Gets the user contacts.
		/// </summary>
		List<IContactInfo> UserContacts { get; }

		/// <summary>
		/// Gets all user contacts.
		/// </summary>
		List<string> UserContactsAll { get; }

		/// <summary>
		/// Gets the user workgroup contacts.
		/// </summary>
		List<string> UserWorkgroupContacts { get; }

		/// <summary>
		/// Gets the user contacts excluding the workgroup contacts.
		/// </summary>
		List<string> UserContactsExcludeWorkgroupContactsList { get; }

		/// <summary>
		/// Tries to add contacts for the current user and refreshes if needed.
		/// </summary>
		/// <param name="emailAddresses">The email addresses.</param>
		void TryAddCurrentUserContactAndRefreshIfNeeded(IEnumerable<string> emailAddresses);

		/// <summary>
		/// Adds a contact for the current user.
		/// </summary>
		/// <param name="contactEmailAddress">The contact email address.</param>
		/// <returns>The operation result.</returns>
		IUserOperation AddCurrentUserContact(string contactEmailAddress);

		/// <summary>
		/// Deletes a contact of the current user.
		/// </summary>
		/// <param name="contactId">The contact id.</param>
		/// <returns>The operation result.</returns>
		IUserOperation DeleteCurrentUserContact(long contactId);

		/// <summary>
		/// Refreshes the contacts of the current user.
		/// </summary>
		void RefreshCurrentUserContacts();

		/// <summary>
		/// Refreshes the workgroup contacts of the current user.
		/// </summary>
		void RefreshCurrentUserWorkgroupContacts();

		/// <summary>
		/// Starts the tasks retrieving the contacts.
		/// </summary>
		void StartRetrievingContactsTasks();
	}
}
