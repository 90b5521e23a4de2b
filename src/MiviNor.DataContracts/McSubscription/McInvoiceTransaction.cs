/*
 * Invoice transaction that extends McTransaction with a cost, an InvoiceStatusType, a refundable
 * flag and the organization id.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McInvoiceTransaction : McTransaction, ZalveRoInvoiceTransaction
    {
        [DataMember]
        public decimal Cost { get; set; }
        [DataMember]
        public InvoiceStatusType StatusType { get; set; }
        /// <summary>
        /// IsRefundable is sent as stored; nothing in this class derives it from StatusType.
        /// </summary>
        [DataMember]
        public bool IsRefundable { get; set; }
        [DataMember]
        public int OrganizationId { get; set; }
    }
}
