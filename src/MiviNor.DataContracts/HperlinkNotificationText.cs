/*
 * A notification text that stores a hyperlink event type alongside its message. The message goes
 * to the NotificationText base. The event type is set in the constructor, and its setter is
 * protected.
 */
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class HperlinkNotificationText : NotificationText
    {
        public HperlinkNotificationText(NotificationMessageHyperlinkEventType eventType, string message) : base(message)
        {
            HyperlinkEventType = eventType;
        }

        [DataMember]
        public NotificationMessageHyperlinkEventType HyperlinkEventType { get; protected set; }
    }
}
