using System;
using System.Collections.Generic;

using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Defines a message that will be displayed in the user notification panel (UNP) in the client.
    /// When clicked, this message opens the notification view to give more info to the user.
    /// </summary>
    /// <remarks>
    /// A data row in this table is created by triggering of db triggers,
    /// by the service layer (server), or insertion of rows into the main notificationmessage table.
    /// </remarks>
    public interface IUserNotificationMessage
    {
        /// <summary>
        /// A notification refers to at most one of a shared job, a shared machine, an order or a
        /// custom tool; the ids that do not apply are null.
        /// </summary>
        int MessageId { get; }
        NotificationType NotificationType { get; }
        long? SharedJobId { get; }
        long? SharedMachineId { get; }
        long? OrderId { get; }
        bool IsRead { get; }
        bool IsExpired { get; }
        DateTime DateTime { get; }
        /// <summary>
        /// Texts of the notification, which can come in more than one language.
        /// </summary>
        List<INotificationText> NotificationTexts { get; }
        long? CustomToolObjectId { get; }
    }
}
