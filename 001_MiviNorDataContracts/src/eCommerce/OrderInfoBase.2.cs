namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using Enumerations.Enum;
    using DataContractsInterface;
    using DataContractsInterface.eCommerce;
    using Enumerations.Shop;
    using PurchasingAccount;
    using DataContractsInterface.PurchasingAccount;

    /// <summary>
    /// Represents an OrderInfo
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(PurchasingAccountInfo))]
    [KnownType(typeof(OrderItemOriginInfo))]
    public class OrderInfoBase : IOrderInfoBase
    {
        /// <summary>
        /// An empty public constructor. DataContractSerializer does not call constructors on
        /// deserialization, so any defaults placed here would not apply to received records.
        /// </summary>
        public OrderInfoBase()
        {
        }

        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>
        /// The order id.
        /// </value>
        [DataMember]
        public long OrderId { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the order origin products.
        /// </summary>
        /// <value>
        /// The order origin products.
        /// </value>
        [DataMember]
        public List<IOrderItemOriginInfo> Origins { get; set; }

        /// <summary>
        /// Gets or sets the compatibility version.
        /// </summary>
        /// <value>
        /// The compatibility version.
        /// </value>
        [DataMember]
        public string CompatibilityVersion { get; set; }

        /// <summary>
        /// Brand is serialized through this private short, so peers see a number under this field
        /// name. The Brand property has no DataMember attribute and is not written itself.
        /// </summary>
        [DataMember]
        private short _brand;

        /// <summary>
        /// Gets or sets the brand.
        /// </summary>
        public Brand Brand
        {
            // The read is an unchecked cast from the stored short. A missing member reads as 0,
            // and an unknown number passes through as that raw Brand value.
            get
            {
                return (Brand) _brand;
            }
            // Storing narrows to short; a Brand value outside the short range would be truncated
            // without an error.
            set
            {
                _brand = (short) value;
            }
        }

        /// <summary>
        /// Gets or sets the payee order identifier.
        /// </summary>
        /// <value>
        /// The payee order identifier.
        /// </value>
        [DataMember]
        public string PayeeOrderId { get; set; }

        /// <summary>
        /// Gets or sets the purchase order no.
        /// </summary>
        /// <value>
        /// The purchase order no.
        /// </value>
        [DataMember]
        public string PurchaseOrderNo { get; set; }

        /// <summary>
        /// Gets or sets the end customer purchase order no.
        /// </summary>
        /// <value>
        /// The end customer purchase order no.
        /// </value>
        [DataMember]
        public string EndCustPurchaseOrderNo { get; set; }

        /// <summary>
        /// Gets or sets the customer contact.
        /// </summary>
        /// <value>
        /// The customer contact.
        /// </value>
        [DataMember]
        public string CustomerContact { get; set; }

        /// <summary>
        /// Gets or sets the payee carrier account.
        /// </summary>
        /// <value>
        /// The payee carrier account.
        /// </value>
        [DataMember]
        public string PayeeCarrierAccount { get; set; }

        /// <summary>
        /// Gets or sets the voucher code.
        /// </summary>
        /// <value>
        /// The voucher code.
        /// </value>
        [DataMember]
        public string VoucherCode { get; set; }

        /// <summary>
        /// Gets or sets the confirmation email.
        /// </summary>
        /// <value>
        /// The confirmation email.
        /// </value>
        [DataMember]
        public string ConfirmationEmail { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the expiry date.
        /// </summary>
        /// <value>
        /// The expiry date.
        /// </value>
        [DataMember]
        public DateTime? ExpiryDate { get; set; }

        /// <summary>
        /// The order status goes over the wire only as this private short, named _orderStatus.
        /// Status below is not a data member, so renaming this field is what changes the contract.
        /// </summary>
        [DataMember]
        private short _orderStatus;

        /// <summary>
        /// Gets or sets the order status.
        /// </summary>
        /// <value>
        /// The order status.
        /// </value>
        public OrderStatus Status
        {
            // An unchecked cast: a status number with no matching OrderStatus member is returned
            // as that raw value. An absent member gives 0.
            get
            {
                return (OrderStatus)_orderStatus;
            }
            // OrderStatus values must fit in a short to round-trip through this field, or they are
            // truncated silently.
            set
            {
                _orderStatus = (short)value;
            }
        }

        /// <summary>
        /// Gets or sets the purchasing account.
        /// </summary>
        /// <value>
        /// The purchasing account.
        /// </value>
        [DataMember]
        public IPurchasingAccountInfo PurchasingAccountInfo { get; set; }

        /// <summary>
        /// Gets or sets the is shared.
        /// </summary>
        /// <value>
        /// The is shared.
        /// </value>
        [DataMember]
        public bool? IsShared { get; set; }

        /// <summary>
        /// Gets or sets the lock information.
        /// </summary>
        /// <value>
        /// The lock information.
        /// </value>
        [DataMember]
        public ILockInfo LockInfo { get; set; }

        /// <summary>
        /// Gets or sets the is owned by current user.
        /// </summary>
        /// <value>
        /// The is owned by current user.
        /// </value>
        [DataMember]
        public bool? IsOwnedByCurrentUser { get; set; }

        /// <summary>
        /// The date created on
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// The last date modified on
        /// </summary>
        [DataMember]
        public DateTime DateModified { get; set; }
        /// <summary>
        /// Gets or sets the date submitted.
        /// </summary>
        /// <value>
        /// The date submitted.
        /// </value>
        [DataMember]
        public DateTime? DateSubmitted { get; set; }
        /// <summary>
        /// The owned by user
        /// </summary>
        [DataMember]
        public string OwnedBy { get; set; }
        /// <summary>
        /// The created by user
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// The last modified by user
        /// </summary>
        [DataMember]
        public string ModifiedBy { get; set; }
        /// <summary>
        /// Gets or sets the submitted by.
        /// </summary>
        /// <value>
        /// The submitted by.
        /// </value>
        [DataMember]
        public string SubmittedBy { get; set; }
    }
}
