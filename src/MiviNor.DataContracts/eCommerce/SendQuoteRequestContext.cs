/*
 * Request payload for sending a quote: the order id, target email addresses, requester details,
 * query context, a test-mode flag, a customer code, a user message and a flag about updating the
 * current user's info. Like ECommerceServiceRequestContext it sits in the base contract namespace,
 * and UserInfo is registered as the known type for the interface-typed RequestorInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS)]
    [KnownType(typeof(UserInfo))]
    public partial class SendQuoteRequestContext
    {
        #region Data Members
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public List<string> ToEmailAddresses { get; set; }
        [DataMember]
        public IUserInfo RequestorInfo { get; set; }
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
        [DataMember]
        public bool IsECommerceTestMode { get; set; }
        [DataMember]
        public string CustomerCode { get; set; }
        [DataMember]
        public string UserMessage { get; set; }
        [DataMember]
        public bool UpdateCurrentUserInfo { get; set; }
        #endregion
    }
}
