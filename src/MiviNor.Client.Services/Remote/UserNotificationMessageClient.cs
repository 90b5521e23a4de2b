/*
 * Client for the /NotificationMessage.svc endpoint that lets the current user list, count, mark as
 * read, delete, accept and decline notification messages. Each method adds a message id or last
 * message id to the query string where the operation targets messages, and sends a GET through
 * WebAccessor with no callback or timeout. The three list methods go through GetCachable with a
 * last-modified time and return null when the server answers Not Modified, so callers must tell
 * null apart from an empty list.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Net;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Wraps NotificationMessage.svc; every call sends the current query context from the passed
    /// settings and rethrows failures through MiviNorClient.WrapException.
    /// </summary>
    public class UserNotificationMessageClient : ServiceClient, IUserNotificationMessageClient
    {
        public UserNotificationMessageClient(IMiviNorClient miviNorClient) : base(miviNorClient, "/NotificationMessage.svc")
        {
        }

        /// <summary>
        /// The message id is appended after the current context fields, and the bool is the
        /// server's reply as returned by WebAccessor.
        /// </summary>
        public bool DeleteMessageForCurrentUser(IApplicationSettings applicationSettings, int messageId)
        {
            // The try also covers building the query string, so a null applicationSettings reaches
            // the caller as the result of WrapException rather than as a raw
            // NullReferenceException.
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddMessageId(messageId);

                return WebAccessor.Get<bool>(ServiceName, "DeleteMessageForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                // Throwing the object returned by WrapException starts its stack trace at this
                // line, so the trace of the first failure survives only if WrapException keeps ex
                // inside what it returns.
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same request shape as DeleteMessageForCurrentUser, differing only in the operation name.
        /// </summary>
        public bool MarkMessageAsReadForCurrentUser(IApplicationSettings applicationSettings, int messageId)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddMessageId(messageId);

                return WebAccessor.Get<bool>(ServiceName, "MarkMessageAsReadForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Sends lastMessageId instead of a single message id; this method only forwards the id and
        /// does not decide which messages count as covered.
        /// </summary>
        public bool MarkAllRequestMessagesAsReadForCurrentUser(IApplicationSettings applicationSettings, int lastMessageId)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddLastMessageId(lastMessageId);

                return WebAccessor.Get<bool>(ServiceName, "MarkAllRequestMessagesAsReadForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same request shape as the request-message variant above, differing only in the operation
        /// name.
        /// </summary>
        public bool MarkAllNonRequestMessagesAsReadForCurrentUser(IApplicationSettings applicationSettings, int lastMessageId)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddLastMessageId(lastMessageId);

                return WebAccessor.Get<bool>(ServiceName, "MarkAllNonRequestMessagesAsReadForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Unlike DeclineMessageRequestForCurrentUser, which returns a bool, acceptance returns an
        /// IMessageRequestResult object from the server.
        /// </summary>
        public IMessageRequestResult AcceptMessageRequestForCurrentUser(IApplicationSettings applicationSettings, int messageId)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddMessageId(messageId);

                return WebAccessor.Get<IMessageRequestResult>(ServiceName, "AcceptMessageRequestForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Carries only the message id and returns the server's bool, with no result object as
        /// AcceptMessageRequestForCurrentUser has.
        /// </summary>
        public bool DeclineMessageRequestForCurrentUser(IApplicationSettings applicationSettings, int messageId)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddMessageId(messageId);

                return WebAccessor.Get<bool>(ServiceName, "DeclineMessageRequestForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// lastModifiedUtc, typically the time of a previous fetch, is handed to
        /// CachedHttpGetContext, which GetCachable uses for the request; null is passed through as
        /// is.
        /// </summary>
        public List<IUserNotificationMessage> ListMessagesForCurrentUser(IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

                // The context is both input and output: GetCachable records the response status on
                // it, which is why it is kept in a local and read only after the call.
                ICachedHttpGetContext cachedHttpContext = new CachedHttpGetContext(lastModifiedUtc);

                var items = WebAccessor.GetCachable<List<IUserNotificationMessage>>(cachedHttpContext, ServiceName, "ListMessagesForCurrentUser", queryContextBuilder.ToString());

                // HTTP 304 Not Modified means the data has not changed since lastModifiedUtc, so
                // null is returned in place of whatever items holds; an empty list instead means
                // the server sent no messages.
                if (cachedHttpContext.HttpStatusCode == HttpStatusCode.NotModified)
                {
                    return null;
                }

                return items;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same cached flow as ListMessagesForCurrentUser, limited by the operation name to request
        /// messages; null again means Not Modified.
        /// </summary>
        public List<IUserNotificationMessage> ListRequestMessagesForCurrentUser(IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

                ICachedHttpGetContext cachedHttpContext = new CachedHttpGetContext(lastModifiedUtc);

                var items = WebAccessor.GetCachable<List<IUserNotificationMessage>>(cachedHttpContext, ServiceName, "ListRequestMessagesForCurrentUser", queryContextBuilder.ToString());

                if (cachedHttpContext.HttpStatusCode == HttpStatusCode.NotModified)
                {
                    return null;
                }

                return items;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same cached flow again for non-request messages; callers needing both kinds make two
        /// calls, each with its own lastModifiedUtc.
        /// </summary>
        public List<IUserNotificationMessage> ListNonRequestMessagesForCurrentUser(IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

                ICachedHttpGetContext cachedHttpContext = new CachedHttpGetContext(lastModifiedUtc);

                var items = WebAccessor.GetCachable<List<IUserNotificationMessage>>(cachedHttpContext, ServiceName, "ListNonRequestMessagesForCurrentUser", queryContextBuilder.ToString());

                if (cachedHttpContext.HttpStatusCode == HttpStatusCode.NotModified)
                {
                    return null;
                }

                return items;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Only the query context is sent; the count comes back as the int returned by WebAccessor.
        /// </summary>
        public int GetNumberOfUnreadMessagesForCurrentUser(IApplicationSettings applicationSettings)
        {
            try
            {
                var queryContextBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext);

                return WebAccessor.Get<int>(ServiceName, "GetNumberOfUnreadMessagesForCurrentUser", queryContextBuilder.ToString());
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }
    }

}
