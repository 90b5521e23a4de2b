/*
 * Bundles an invitation: the caller's query context, the recipient addresses, the message text and
 * the private label. All four are fixed at construction because every setter is private.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Lets QueryContext, declared as an interface, be serialized when it holds a
    /// QueryContextFields.
    /// </summary>
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(QueryContextFields))]
    public class InviteUsersRequest : IInviteUsersRequest
    {
        #region Construction and Destruction

        public InviteUsersRequest(
            IQueryContextFields queryContext,
            IEnumerable<string> emailRecipientList,
            string emailMessage,
            ClientAppPrivateLabel privateLabel )
        {
            QueryContext = queryContext;
            EmailRecipientList = emailRecipientList;
            EmailMessage = emailMessage;
            PrivateLabel = privateLabel;
        }

        #endregion

        #region Properties

        [DataMember]
        public IQueryContextFields QueryContext { get; private set; }
        [DataMember]
        public IEnumerable<string> EmailRecipientList { get; private set; }
        [DataMember]
        public string EmailMessage { get; private set; }
        /// <summary>
        /// The label goes on the wire as this short field. PrivateLabel has no DataMember and only
        /// casts to and from it, so the enum's numeric value is what gets serialized.
        /// </summary>
        [DataMember]
        private short _privateLabel;
        public ClientAppPrivateLabel PrivateLabel
        {
            get { return (ClientAppPrivateLabel) _privateLabel;  }
            private set { _privateLabel = (short) value;  }
        }

        #endregion
    }
}
