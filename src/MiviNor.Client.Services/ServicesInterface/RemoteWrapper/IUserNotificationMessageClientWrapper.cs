/*
 * Declares a client contract that extends IUserNotificationMessageClient with two lists of
 * notification center messages for the current user, one of action messages and one of information
 * messages. Each takes an optional last-modified UTC time that defaults to null.
 */
using MiviNor.Client.ServicesInterface.Remote;
using System;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IUserNotificationMessageClientWrapper : IUserNotificationMessageClient
    {
        System.Collections.Generic.List<MiviNor.Interface.IUserNotificationCenterMessage> ListActionMessagesForCurrentUser(MiviNor.Client.ServicesInterface.Settings.IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null);
        System.Collections.Generic.List<MiviNor.Interface.IUserNotificationCenterMessage> ListInformationMessagesForCurrentUser(MiviNor.Client.ServicesInterface.Settings.IApplicationSettings applicationSettings, DateTime? lastModifiedUtc = null);
    }
}
