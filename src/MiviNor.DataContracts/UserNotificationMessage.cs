/*
 * Describes one user notification: its id, its type, optional links to a shared job, shared
 * machine, order or custom tool object, read and expired flags, a timestamp and a list of text
 * parts. The KnownType entries let INotificationText elements be serialized as NotificationText or
 * HperlinkNotificationText.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(NotificationText))]
    [KnownType(typeof(HperlinkNotificationText))]
    public class UserNotificationMessage : IUserNotificationMessage
    {
        #region Properties

        [DataMember]
        public int MessageId { get; set; }

        /// <summary>
        /// The type is serialized as this short. NotificationType casts to and from it, so the
        /// enum's numeric value goes over the wire.
        /// </summary>
        [DataMember]
        private short _notificationType;

        public NotificationType NotificationType
        {
            get { return (NotificationType)_notificationType; }
            set { _notificationType = (short)value; }
        }

        [DataMember]
        public long? SharedJobId { get; set; }

        [DataMember]
        public long? SharedMachineId { get; set; }

        [DataMember]
        public long? OrderId { get; set; }

        [DataMember]
        public bool IsRead { get; set; }

        [DataMember]
        public bool IsExpired { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public List<INotificationText> NotificationTexts { get; set; }

        [DataMember]
        public long? CustomToolObjectId { get; set; }

        #endregion
    }
}
