#region

using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Notification text that also carries the hyperlink event it triggers.
    /// </summary>
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    public class HperlinkNotificationText : NotificationText
    {
        #region Construction and Destruction

        public HperlinkNotificationText(NotificationMessageHyperlinkEventType eventType, string message)
            : base(message)
        {
            HyperlinkEventType = eventType;
        }

        #endregion

        #region Properties

        [DataMember]
        public NotificationMessageHyperlinkEventType HyperlinkEventType { get; protected set; }

        #endregion
    }
}
