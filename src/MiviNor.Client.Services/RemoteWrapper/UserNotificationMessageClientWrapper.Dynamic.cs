/*
 * Adapts the remote notification client's message lists into notification-center messages:
 * non-request messages become information messages, and request messages become action messages.
 * Each method passes the settings and the optional lastModifiedUtc filter straight to the base
 * call and returns null when the base returns null. Any exception is rethrown after
 * MiviNorClient.WrapException converts it.
 */
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Remote;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class UserNotificationMessageClientWrapper : MiviNor.Client.Services.Remote.UserNotificationMessageClient, IUserNotificationMessageClientWrapper
    {
        public UserNotificationMessageClientWrapper(IMiviNorClient miviNorClient)
            : base(miviNorClient)
        {
        }

        /// <summary>
        /// The result list is built eagerly from the Select, so each message is wrapped once, in
        /// the order the base call returned them.
        /// </summary>
        public System.Collections.Generic.List<MiviNor.Interface.IUserNotificationCenterMessage> ListInformationMessagesForCurrentUser(MiviNor.Client.ServicesInterface.Settings.IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null)
        {
            try
            {
                List<MiviNor.DataContractsInterface.IUserNotificationMessage> response = ListNonRequestMessagesForCurrentUser(applicationSettings, lastModifiedUtc);
                if (response != null)
                    return new List<MiviNor.Interface.IUserNotificationCenterMessage>(
                        response.Select<MiviNor.DataContractsInterface.IUserNotificationMessage, MiviNor.Data.UserNotificationInformationMessage>(m => new MiviNor.Data.UserNotificationInformationMessage(m)));
                return null;
            }
            catch (Exception ex)
            {
                // Failures from the base call and from the wrapping constructors both pass through
                // WrapException, so callers receive what it builds rather than the raw exception.
                throw MiviNor.Client.Services.Remote.MiviNorClient.WrapException(ex);
            }
        }

        /// <summary>
        /// Same flow as ListInformationMessagesForCurrentUser, but over request messages, each
        /// wrapped as an action message.
        /// </summary>
        public System.Collections.Generic.List<MiviNor.Interface.IUserNotificationCenterMessage> ListActionMessagesForCurrentUser(MiviNor.Client.ServicesInterface.Settings.IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null)
        {
            try
            {
                List<MiviNor.DataContractsInterface.IUserNotificationMessage> response = ListRequestMessagesForCurrentUser(applicationSettings, lastModifiedUtc);
                if (response != null)
                    return new List<MiviNor.Interface.IUserNotificationCenterMessage>(
                        response.Select<MiviNor.DataContractsInterface.IUserNotificationMessage, MiviNor.Data.UserNotificationActionMessage>(m => new MiviNor.Data.UserNotificationActionMessage(m)));
                return null;
            }
            catch (Exception ex)
            {
                throw MiviNor.Client.Services.Remote.MiviNorClient.WrapException(ex);
            }
        }
    }
}
