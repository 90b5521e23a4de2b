using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Registered so PaymentSource, declared as ZalveRoPaymentInfo, can be deserialized. InvoiceId and
    /// PaymentHistoryId are not nullable here, so "not set" reads as 0. McPaymentChargeInfo uses
    /// long? for the same ids.
    /// </summary>
    [KnownType(typeof(McPaymentInfo))]
    [DataContract(Namespace = Namespaces.PaymentDataContractsNamespace)]
    public class McCartPaymentInfo : ZalveRoCartPaymentInfo
    {
        #region Data members
        /// <summary>
        /// The payment source, null if not paying now.
        /// </summary>
        [DataMember]
        public ZalveRoPaymentInfo PaymentSource { get; set; }
                
        /// <summary>
        /// Indicates if there was a warning or error when trying to charge for the whole cart
        /// </summary>
        [DataMember]
        public McPaymentChargeStatus PaymentChargeStatus { get; set; }

        /// <summary>
        /// If PaymentChargeStatus is Success and the source is not Google Pay or Apple Pay,
        /// this invoice ID is for future rerunning the charge of a failed order, after updating the template.
        /// </summary>
        [DataMember]
        public long InvoiceId { get; set; }

        /// <summary>
        /// If PaymentChargeStatus is Success and the source is not Google Pay or Apple Pay,
        /// this payment history ID is for future SCA of a failed order.
        /// </summary>
        [DataMember]
        public long PaymentHistoryId { get; set; }
        #endregion
    }
}
