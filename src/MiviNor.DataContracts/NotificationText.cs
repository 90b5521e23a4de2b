/*
 * Holds a single notification message string set at construction; the protected setter lets
 * subclasses change Message later.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    public class NotificationText : INotificationText
    {
        #region Construction and Destruction

        public NotificationText(string message)
        {
            Message = message;
        }

        #endregion

        #region Properties

        [DataMember]
        public string Message { get; protected set; }

        #endregion
    }
}
