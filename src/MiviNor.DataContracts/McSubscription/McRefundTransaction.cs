/*
 * Refund transaction that extends McTransaction with the refunding user's name, amount, payment
 * source type and last four digits, a read-only flag and a long invoice id.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McRefundTransaction : McTransaction, ZalveRoRefundTransaction
    {
        [DataMember]
        public string RefundedByUserName { get; set; }
        [DataMember]
        public decimal RefundAmount { get; set; }
        [DataMember]
        public PaymentSourceType PaymentSourceType { get; set; }
        [DataMember]
        public string PaymentSourceLastFourDigits { get; set; }
        [DataMember]
        public bool ReadOnly { get; set; }
        [DataMember]
        public long InvoiceId { get; set; }
    }
}
