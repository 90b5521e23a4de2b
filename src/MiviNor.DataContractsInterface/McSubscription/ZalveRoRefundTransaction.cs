using MiviNor.Enumerations.Subscr;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoRefundTransaction : ZalveRoTransaction
    {
        /// <summary>
        /// User who issued the refund.
        /// </summary>
        string RefundedByUserName { get; set; }
        /// <summary>
        /// This is New Refund Cost without VAT and it is what the SysAdmin enters in the administration site.
        /// </summary>
        decimal RefundAmount { get; set; }
        /// <summary>
        /// CreditCard or PayPal.
        /// </summary>
        PaymentSourceType PaymentSourceType { get; set; }
        /// <summary>
        /// Last card digits of the refunded payment source.
        /// </summary>
        string PaymentSourceLastFourDigits { get; }
        /// <summary>
        /// This property is set to true when the invoice for which the refund was issued did not exist in MiviNor yet.
        /// In such a case there is nothing that the user can do with this refund transaction i.e. it is read only.
        /// He cannot select another invoice and apply the refund amount to it.
        /// </summary>
        bool ReadOnly { get; }
        /// <summary>
        /// Id of the invoice for which the refund was issued.This may not be a valid invoice (if the refund was issued for an invoice that did not exist in MiviNor yet).
        /// If the refund transaction is read only the user cannot select another invoice to apply the refund amount to that invoice.
        /// </summary>
        long InvoiceId { get; set; }
    }
}
