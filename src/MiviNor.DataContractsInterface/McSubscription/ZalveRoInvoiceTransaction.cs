using MiviNor.Enumerations.Subscr;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// This interface specifies the functionality of an invoice transaction.
    /// When the user pays using his default payment method, and requests new (chargeable) subscription(s) an invoice transaction will be created.
    /// </summary>
    public interface ZalveRoInvoiceTransaction : ZalveRoTransaction
    {
        /// <summary>
        /// Cost include VAT
        /// </summary>
        decimal Cost { get; }
        /// <summary>
        /// Payment state of the invoice.
        /// </summary>
        InvoiceStatusType StatusType { get; }
        bool IsRefundable { get; set; }
        int OrganizationId { get; }
    }
}
