namespace MiviNor.Interface.Provider
{
	using System;
	using System.Collections.Generic;
	using DataContractsInterface;

	/// <summary>
	/// Provides notification messages of the current user.
	/// </summary>
	public interface IUserNotificationMessageDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Deletes a message of the current user.
		/// </summary>
		/// <param name="messageId">The message id.</param>
		/// <returns><c>true</c> if deleted; otherwise, <c>false</c>.</returns>
		bool DeleteMessageForCurrentUser(int messageId);

		/// <summary>
		/// Marks a message of the current user as read.
		/// </summary>
		/// <param name="messageId">The message id.</param>
		/// <returns><c>true</c> if marked; otherwise, <c>false</c>.</returns>
		bool MarkMessageAsReadForCurrentUser(int messageId);

		/// <summary>
		/// Marks all request messages of the current user as read.
		/// </summary>
		/// <param name="lastMessageId">The last message id.</param>
		/// <returns><c>true</c> if marked; otherwise, <c>false</c>.</returns>
		bool MarkAllRequestMessagesAsReadForCurrentUser(int lastMessageId);

		/// <summary>
		/// Marks all non-request messages of the current user as read.
		/// </summary>
		/// <param name="lastMessageId">The last message id.</param>
		/// <returns><c>true</c> if marked; otherwise, <c>false</c>.</returns>
		bool MarkAllNonRequestMessagesAsReadForCurrentUser(int lastMessageId);

		/// <summary>
		/// Accepts a message request of the current user.
		/// </summary>
		/// <param name="messageId">The message id.</param>
		/// <returns>The request result.</returns>
		IMessageRequestResult AcceptMessageRequestForCurrentUser(int messageId);

		/// <summary>
		/// Declines a message request of the current user.
		/// </summary>
		/// <param name="messageId">The message id.</param>
		/// <returns><c>true</c> if declined; otherwise, <c>false</c>.</returns>
		bool DeclineMessageRequestForCurrentUser(int messageId);

		/// <summary>
		/// Gets the information messages of the current user.
		/// </summary>
		/// <param name="lastRefreshTime">The last refresh time.</param>
		/// <returns>The messages.</returns>
		List<IUserNotificationCenterMessage> GetInformationMessagesForCurrentUser(DateTime? lastRefreshTime = null);

		/// <summary>
		/// Gets the action messages of the current user.
		/// </summary>
		/// <param name="lastRefreshTime">The last refresh time.</param>
		/// <returns>The messages.</returns>
		List<IUserNotificationCenterMessage> GetActionMessagesForCurrentUser(DateTime? lastRefreshTime = null);

		/// <summary>
		/// Gets all messages of the current user.
		/// </summary>
		/// <param name="lastRefreshTime">The last refresh time.</param>
		/// <returns>The messages.</returns>
		List<IUserNotificationMessage> GetAllMessagesForCurrentUser(DateTime? lastRefreshTime = null);

		/// <summary>
		/// Gets the number of unread messages of the current user.
		/// </summary>
		/// <returns>The number of unread messages.</returns>
		int GetNumberOfUnreadMessagesForCurrentUser();
	}
}
