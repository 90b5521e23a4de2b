/*
 * Forwards each notification-center operation for the current user to the user notification
 * message client, passing the stored application settings along with the arguments. No method
 * filters, caches or changes what the client returns. Both dependencies are set once in the
 * constructor and never replaced.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.API.Provider
{
    /// <summary>
    /// Implements the provider purely by delegation: return values and any exceptions come straight
    /// from the client wrapper, since nothing here catches them.
    /// </summary>
    public class UserNotificationMessageDataProvider : IUserNotificationMessageDataProvider
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly IUserNotificationMessageClientWrapper _userNotificationMessageClient;
        
        /// <summary>
        ///     Construction with dependency injection
        /// </summary>
        /// <param name="userNotificationMessageClient">The service to perform messaging</param>
        /// <param name="applicationSettings">The settings for this service wrapper client to get/store information.</param>
        public UserNotificationMessageDataProvider(IUserNotificationMessageClientWrapper userNotificationMessageClient, IApplicationSettings applicationSettings)
        {
            _userNotificationMessageClient = userNotificationMessageClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Deletes one message by id and returns the client's bool unchanged.
        /// </summary>
        public bool DeleteMessageForCurrentUser(int messageId)
        {
            return _userNotificationMessageClient.DeleteMessageForCurrentUser(_applicationSettings, messageId);
        }

        /// <summary>
        /// Marks a single message as read; the two bulk variants below take a last message id
        /// instead.
        /// </summary>
        public bool MarkMessageAsReadForCurrentUser(int messageId)
        {
            return _userNotificationMessageClient.MarkMessageAsReadForCurrentUser(_applicationSettings, messageId);
        }

        /// <summary>
        /// Bulk mark for request messages, bounded by lastMessageId as passed to the client, which
        /// decides what the bound covers.
        /// </summary>
        public bool MarkAllRequestMessagesAsReadForCurrentUser(int lastMessageId)
        {
            return _userNotificationMessageClient.MarkAllRequestMessagesAsReadForCurrentUser(_applicationSettings, lastMessageId);
        }

        /// <summary>
        /// The non-request counterpart of the call above; the two are separate calls, so marking
        /// both kinds read needs both.
        /// </summary>
        public bool MarkAllNonRequestMessagesAsReadForCurrentUser(int lastMessageId)
        {
            return _userNotificationMessageClient.MarkAllNonRequestMessagesAsReadForCurrentUser(_applicationSettings, lastMessageId);
        }

        /// <summary>
        /// Accepting returns a result object rather than a bool, unlike declining below, so callers
        /// get more than success or failure back.
        /// </summary>
        public IMessageRequestResult AcceptMessageRequestForCurrentUser(int messageId)
        {
            return _userNotificationMessageClient.AcceptMessageRequestForCurrentUser(_applicationSettings, messageId);
        }

        /// <summary>
        /// Declining returns only the client's bool.
        /// </summary>
        public bool DeclineMessageRequestForCurrentUser(int messageId)
        {
            return _userNotificationMessageClient.DeclineMessageRequestForCurrentUser(_applicationSettings, messageId);
        }

        /// <summary>
        /// Gets the information messages.
        /// </summary>
        /// <param name="lastRefreshTime">The last refreshed time.</param>
        /// <returns></returns>
        public List<IUserNotificationCenterMessage> GetInformationMessagesForCurrentUser(DateTime? lastRefreshTime = null)
        {
            // A null lastRefreshTime, the default, is forwarded as null, and the client decides
            // what that means.
            return _userNotificationMessageClient.ListInformationMessagesForCurrentUser(_applicationSettings, lastRefreshTime);
        }

        /// <summary>
        /// Gets the action messages.
        /// </summary>
        /// <param name="lastRefreshTime">The last refreshed time.</param>
        /// <returns></returns>
        public List<IUserNotificationCenterMessage> GetActionMessagesForCurrentUser(DateTime? lastRefreshTime = null)
        {
            // Same forwarding as the information list, but for action messages.
            return _userNotificationMessageClient.ListActionMessagesForCurrentUser(_applicationSettings, lastRefreshTime);
        }

        /// <summary>
        /// Gets all messages.
        /// </summary>
        /// <param name="lastRefreshTime">The last refreshed time.</param>
        /// <returns></returns>
        public List<IUserNotificationMessage> GetAllMessagesForCurrentUser(DateTime? lastRefreshTime = null)
        {
            // Returns the broader IUserNotificationMessage type, not the notification-center
            // message type used by the two lists above.
            return _userNotificationMessageClient.ListMessagesForCurrentUser(_applicationSettings, lastRefreshTime);
        }

        /// <summary>
        /// Gets the number of unread messages.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfUnreadMessagesForCurrentUser()
        {
            // The count comes from the client on every call; nothing is stored here.
            return _userNotificationMessageClient.GetNumberOfUnreadMessagesForCurrentUser(_applicationSettings);
        }
    }
}
