/*
 * Full order contract for eCommerce calls. It extends OrderInfoBase's header and audit fields with
 * recipient, shipping and carrier details, line items, sub-orders, shipping details, payment,
 * money totals, sales rep, quote, transferred-cart and account details. Most members are declared
 * by interface, so the KnownType list on the class tells the serializer which concrete classes may
 * appear; any other implementation sent in one of these members needs its own entry there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.McSubscription;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof (JobInfo))]
    [KnownType(typeof(OrderItemInfo))]
    [KnownType(typeof(RecipientInfo))]
    [KnownType(typeof(ShippingAddress))]
    [KnownType(typeof(CarrierInfo))]
    [KnownType(typeof(SalesRepInfo))]
    [KnownType(typeof(RequestedQuoteInfo))]
    [KnownType(typeof(JaldetiaUserAccountInfo))]
    [KnownType(typeof(JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(JaldetiaUserInfo))]
    [KnownType(typeof(TransferredCartInfo))]
    [KnownType(typeof(SubOrderInfo))]
    [KnownType(typeof(ShippingDetailsInfo))]
    [KnownType(typeof(McCartPaymentInfo))]
    public partial class OrderInfo : OrderInfoBase, IOrderInfo
    {
        #region Data Members
        [DataMember]
        public IRecipientInfo RecipientInfo { get; set; }
        [DataMember]
        public IShippingAddress ShippingAddress { get; set; }
        [DataMember]
        public ICarrierInfo CarrierInfo { get; set; }
        /// <summary>
        /// Declared as a sequence of interface-typed items; OrderItemInfo is the concrete item
        /// class registered for deserialization.
        /// </summary>
        [DataMember]
        public IEnumerable<IOrderItemInfo> OrderItems { get; set; }
        [DataMember]
        public List<ISubOrderInfo> SubOrderInfos { get; set; }
        [DataMember]
        public IShippingDetailsInfo ShippingDetailsInfo { get; set; }
        [DataMember]
        public ZalveRoCartPaymentInfo PaymentInfo { get; set; }
        [DataMember]
        public decimal Total { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so the data contract serializer leaves it out; it holds a
        /// value only in process and reads 0 on the receiving side.
        /// </summary>
        public decimal TotalMargin { get; set; }
        [DataMember]
        public decimal Subtotal { get; set; }
        [DataMember]
        public decimal Taxes { get; set; }
        [DataMember]
        public decimal ShippingCosts { get; set; }
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencySymbol { get; set; }
        [DataMember]
        public string PaymentTerms { get; set; }
        [DataMember]
        public DateTime? RequestedDeliveryDate { get; set; }
        [DataMember]
        public ISalesRepInfo SalesRepInfo { get; set; }
        [DataMember]
        public IRequestedQuoteInfo RequestedQuoteInfo { get; set; }
        [DataMember]
        public ITransferredCartInfo TransferredCartInfo { get; set; }
        [DataMember]
        public IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; set; }
        [DataMember]
        public IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; set; }
        [DataMember]
        public OrderAvailabilityStatus OrderAvailabilityStatus { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns a memberwise clone of the argument, not of the instance it is called on, so
        /// x.ShallowCopy(y) copies y. Reference members such as OrderItems, SubOrderInfos and
        /// RecipientInfo are shared with the source, so changing an object reached through the copy
        /// changes the original, while assigning a new list to the copy does not. A null argument
        /// throws NullReferenceException.
        /// </summary>
        public OrderInfo ShallowCopy(OrderInfo other)
        {
            return (OrderInfo)other.MemberwiseClone();
        }
        #endregion
    }
}
