/*
 * Full order contract: extends the base order with recipient, shipping address, carrier, order
 * items, money amounts and currency, plus sales rep, quote request, cart transfer and the user and
 * customer purchasing accounts.
 */
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using System;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IOrderInfo : IOrderInfoBase
    {
        IRecipientInfo RecipientInfo { get; set; }
        IShippingAddress ShippingAddress { get; set; }
        ICarrierInfo CarrierInfo { get; set; }
        IEnumerable<IOrderItemInfo> OrderItems { get; set; }
        /// <summary>
        /// Total, Subtotal, Taxes and ShippingCosts are independent settable values; this contract
        /// does not compute any of them from the others.
        /// </summary>
        decimal Total { get; set; }
        decimal Subtotal { get; set; }
        decimal Taxes { get; set; }
        decimal ShippingCosts { get; set; }
        string Currency { get; set; }
        /// <summary>
        /// Read-only here, while RecipientInfo exposes its own PaymentTerms, so the two can differ.
        /// </summary>
        string PaymentTerms { get; }
        DateTime? RequestedDeliveryDate { get; }
        ISalesRepInfo SalesRepInfo { get; }
        IRequestedQuoteInfo RequestedQuoteInfo { get; }
        ITransferredCartInfo TransferredCartInfo { get; }
        IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; }
        IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; }
    }
}
