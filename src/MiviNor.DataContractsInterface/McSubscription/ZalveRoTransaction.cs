using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// Base of invoice, credit and refund transactions.
    /// </summary>
    public interface ZalveRoTransaction
    {
        /// <summary>
        /// Date when this transaction was created.
        /// </summary>
        DateTime DateUtc { get; }
        /// <summary>
        /// Symbol shown with amounts in CurrencyType.
        /// </summary>
        string CurrencySymbol { get; set; }
        CurrencyType CurrencyType { get; set; }
        /// <summary>
        /// Id of the transaction, which is the invoice number or store credit number.
        /// </summary>
        long Id { get; }
        /// <summary>
        /// Display text of Id.
        /// </summary>
        string IdDescription { get; }
        string Note { get; }
    }
}
