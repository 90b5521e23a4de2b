using Subscr = MiviNor.Enumerations.Subscr;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Both members are fields, serialized like properties. A SupportedCount that was not sent
    /// reads as 0.
    /// </summary>
    [DataContract(Namespace = Namespaces.PaymentDataContractsNamespace)]
    public class McPaymentSourceTypeInfo
    {
        #region Data members
        [DataMember]
        public Subscr.PaymentSourceType PaymentSourceType;

        /// <summary>
        /// How many items of this payment source type there are (in the case of credit card, the app
        /// supports Diners Club, Discover, JCB, and Visa only.)
        /// </summary>
        [DataMember]
        public int SupportedCount;
        #endregion
    }
}
