namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Shop;
    using PurchasingAccount;

    /// <summary>
    /// Represents an OrderInfo
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(JobInfo))]
    [KnownType(typeof(OrderItemInfo))]
    [KnownType(typeof(RecipientInfo))]
    [KnownType(typeof(ShippingAddress))]
    [KnownType(typeof(CarrierInfo))]
    [KnownType(typeof(PaymentAccountInfo))]
    [KnownType(typeof(SalesRepInfo))]
    [KnownType(typeof(RequestedQuoteInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaUserAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(PurchasingAccount.DistributorAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaUserInfo))]
    [KnownType(typeof(TransferredCartInfo))]
    public class OrderInfo : OrderInfoBase, IOrderInfo
    {

        /// <summary>
        /// Gets or sets the payment account.
        /// </summary>
        /// <value>
        /// The payment account.
        /// </value>
        [DataMember]
        public IPaymentAccountInfo PaymentAccountInfo { get; set; }

        /// <summary>
        /// Gets or sets the recipient.
        /// </summary>
        /// <value>
        /// The recipient.
        /// </value>
        [DataMember]
        public IRecipientInfo RecipientInfo { get; set; }

        /// <summary>
        /// Gets or sets the shipping information.
        /// </summary>
        /// <value>
        /// The shipping information.
        /// </value>
        [DataMember]
        public IShippingAddress ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets the carrier.
        /// </summary>
        /// <value>
        /// The carrier.
        /// </value>
        [DataMember]
        public ICarrierInfo CarrierInfo { get; set; }

        /// <summary>
        /// Gets or sets the order items.
        /// </summary>
        /// <value>
        /// The order items.
        /// </value>
        [DataMember]
        public IEnumerable<IOrderItemInfo> OrderItems { get; set; }

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>
        /// The total.
        /// </value>
        [DataMember]
        public decimal Total { get; set; }

        /// <summary>
        /// Gets or sets the subtotal.
        /// </summary>
        /// <value>
        /// The subtotal.
        /// </value>
        [DataMember]
        public decimal Subtotal { get; set; }

        /// <summary>
        /// Gets or sets the Taxes
        /// </summary>
        [DataMember]
        public decimal Taxes { get; set; }

        /// <summary>
        /// Gets or sets the shipping costs.
        /// </summary>
        /// <value>
        /// The shipping costs.
        /// </value>
        [DataMember]
        public decimal ShippingCosts { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        [DataMember]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the payment terms.
        /// </summary>
        /// <value>
        /// The payment terms.
        /// </value>
        [DataMember]
        public string PaymentTerms { get; set; }

        /// <summary>
        /// Gets or sets the requested delivery date.
        /// </summary>
        /// <value>
        /// The requested delivery date.
        /// </value>
        [DataMember]
        public DateTime? RequestedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the sales rep contact.
        /// </summary>
        /// <value>
        /// The sales rep contact.
        /// </value>
        [DataMember]
        public ISalesRepInfo SalesRepInfo { get; set; }

        /// <summary>
        /// Gets or sets the requested quote information.
        /// </summary>
        /// <value>
        /// The requested quote information.
        /// </value>
        [DataMember]
        public IRequestedQuoteInfo RequestedQuoteInfo { get; set; }

        /// <summary>
        /// Gets or sets the transferred cart information.
        /// </summary>
        /// <value>
        /// The transferred cart information.
        /// </value>
        [DataMember]
        public ITransferredCartInfo TransferredCartInfo { get; set; }

        /// <summary>
        /// Gets or sets the jaldetia user account info.
        /// </summary>
        /// <value>
        /// The jaldetia user account info.
        /// </value>
        [DataMember]
        public IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; set; }

        /// <summary>
        /// Gets or sets the jaldetia customer account info.
        /// </summary>
        /// <value>
        /// The jaldetia customer account info.
        /// </value>
        [DataMember]
        public IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; set; }

        /// <summary>
        /// Gets or sets the distributor account info.
        /// </summary>
        /// <value>
        /// The distributor account info.
        /// </value>
        [DataMember]
        public IDistributorAccountInfo DistributorAccountInfo { get; set; }

        /// <summary>
        /// This ignores the instance it is called on and copies only the argument. A null other
        /// throws NullReferenceException. The result is a new OrderInfo whose fields are copied one
        /// by one, including those declared on OrderInfoBase.
        /// </summary>
        public OrderInfo ShallowCopy(OrderInfo other)
        {
            // MemberwiseClone copies references, not the objects behind them. The copy therefore
            // shares OrderItems, Origins, RecipientInfo, ShippingAddress, the account infos and
            // every other reference-typed member with other, and changes made through either
            // object show up in both. Value-typed members such as Total, OrderId and the
            // short-backed enums are copied independently. The cast holds even when other is a
            // subclass of OrderInfo, because the clone keeps the runtime type of other.
            return (OrderInfo)other.MemberwiseClone();
        }
    }
}
