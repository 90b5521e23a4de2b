/*
 * Order data that adds recipient, shipping, carrier, line items, amounts and account details on
 * top of OrderInfoBase. The main constructor hands the shared fields to the base and stores the
 * rest itself. Both IOrderInfo copy constructors forward every value to it and differ only in
 * where the status comes from. The protected constructor fills only the base part. Several
 * properties are not constructor parameters, so they start at their defaults and must be set
 * afterwards.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.McSubscription;
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Data.eCommerce
{
    public partial class OrderInfo : OrderInfoBase, IOrderInfo
    {
        #region Constructors
        /// <summary>
        /// The purchasing account of the base is the Jaldetia user account, or the Jaldetia
        /// customer account when there is no user account.
        /// </summary>
        public OrderInfo(long orderId, string title, List<IOrderItemOriginInfo> origins, string compatibilityVersion, string payeeOrderId,
            string purchaseOrderNo, string description, IRecipientInfo recipientInfo, IShippingAddress shippingAddress, ICarrierInfo carrierInfo,
            DateTime? expiryDate, IEnumerable<IOrderItemInfo> orderItems, decimal total, decimal subtotal, decimal taxes, decimal shippingCosts,
            string currency, string paymentTerms, DateTime dateCreated, DateTime dateModified, OrderStatus status, DateTime? dateSubmitted,
            DateTime? requestedDeliveryDate, List<Enumerations.Enum.Brand> brands, ISalesRepInfo salesRepInfo, string endCustPurchaseOrderNo,
            string carrierAccount, string voucherCode, string confirmationEmail, IRequestedQuoteInfo requestedQuoteInfo,
            ITransferredCartInfo transferredCartInfo, string customerContact, IJaldetiaUserAccountInfo jaldetiaUserAccountInfo,
            IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo, string ownedBy, string createdBy, string modifiedBy, string submittedBy,
            bool? isShared, ILockInfo lockInfo, bool? isOwnedByCurrentUser) :
            base(orderId, title, origins, compatibilityVersion, payeeOrderId, purchaseOrderNo, description, expiryDate, dateCreated, status,
                dateSubmitted, brands, endCustPurchaseOrderNo, carrierAccount, voucherCode, confirmationEmail, customerContact,
                (IPurchasingAccountInfo)jaldetiaUserAccountInfo ?? jaldetiaCustomerAccountInfo, dateModified, ownedBy, createdBy, modifiedBy,
                submittedBy, isShared, lockInfo, isOwnedByCurrentUser)
        {
            // The base call has already stored the shared fields, so only the members declared in
            // this part of the class are assigned here. Each takes the instance it was given
            // rather than a clone, so a copy made through the copy constructors shares
            // RecipientInfo, ShippingAddress, OrderItems and similar objects with its source.
            RecipientInfo = recipientInfo;
            ShippingAddress = shippingAddress;
            CarrierInfo = carrierInfo;
            // The enumerable is kept as passed; if it is a deferred query, each enumeration of
            // OrderItems runs it again.
            OrderItems = orderItems;
            // The amounts are taken as given and not cross-checked: Subtotal 100, Taxes 8 and
            // ShippingCosts 5 are stored as they are whether Total is 113 or anything else.
            Total = total;
            Subtotal = subtotal;
            Taxes = taxes;
            ShippingCosts = shippingCosts;
            // Only Currency is passed in; CurrencySymbol stays null until something sets it.
            Currency = currency;
            // PaymentTerms, RequestedDeliveryDate and SalesRepInfo have private setters, so code
            // outside the class can supply them only through a constructor.
            PaymentTerms = paymentTerms;
            RequestedDeliveryDate = requestedDeliveryDate;
            SalesRepInfo = salesRepInfo;
            RequestedQuoteInfo = requestedQuoteInfo;
            TransferredCartInfo = transferredCartInfo;
            // Both account infos are kept even though the base received just one of them (the user
            // account when present), so the customer account stays reachable when a user account
            // exists.
            JaldetiaUserAccountInfo = jaldetiaUserAccountInfo;
            JaldetiaCustomerAccountInfo = jaldetiaCustomerAccountInfo;
        }

        /// <summary>
        /// Copy constructor: takes every field from another order info, keeping its status.
        /// </summary>
        public OrderInfo(IOrderInfo orderInfo) :
            this(orderInfo.OrderId, orderInfo.Title, orderInfo.Origins, orderInfo.CompatibilityVersion, orderInfo.PayeeOrderId, orderInfo.PurchaseOrderNo, orderInfo.Description, orderInfo.RecipientInfo, orderInfo.ShippingAddress, orderInfo.CarrierInfo, orderInfo.ExpiryDate, orderInfo.OrderItems, orderInfo.Total, orderInfo.Subtotal, orderInfo.Taxes, orderInfo.ShippingCosts, orderInfo.Currency, orderInfo.PaymentTerms, orderInfo.DateCreated, orderInfo.DateModified, orderInfo.Status, orderInfo.DateSubmitted, orderInfo.RequestedDeliveryDate, orderInfo.Brands, orderInfo.SalesRepInfo, orderInfo.EndCustPurchaseOrderNo, orderInfo.PayeeCarrierAccount, orderInfo.VoucherCode, orderInfo.ConfirmationEmail, orderInfo.RequestedQuoteInfo, orderInfo.TransferredCartInfo, orderInfo.CustomerContact, orderInfo.JaldetiaUserAccountInfo, orderInfo.JaldetiaCustomerAccountInfo, orderInfo.OwnedBy, orderInfo.CreatedBy, orderInfo.ModifiedBy, orderInfo.SubmittedBy, orderInfo.IsShared, orderInfo.LockInfo, orderInfo.IsOwnedByCurrentUser)
        { }

        /// <summary>
        /// Same copy, but with the status replaced by newOrderStatus; the source object is left
        /// unchanged.
        /// </summary>
        public OrderInfo(IOrderInfo orderInfo, OrderStatus newOrderStatus) :
            this(orderInfo.OrderId, orderInfo.Title, orderInfo.Origins, orderInfo.CompatibilityVersion, orderInfo.PayeeOrderId, orderInfo.PurchaseOrderNo, orderInfo.Description, orderInfo.RecipientInfo, orderInfo.ShippingAddress, orderInfo.CarrierInfo, orderInfo.ExpiryDate, orderInfo.OrderItems, orderInfo.Total, orderInfo.Subtotal, orderInfo.Taxes, orderInfo.ShippingCosts, orderInfo.Currency, orderInfo.PaymentTerms, orderInfo.DateCreated, orderInfo.DateModified, newOrderStatus, orderInfo.DateSubmitted, orderInfo.RequestedDeliveryDate, orderInfo.Brands, orderInfo.SalesRepInfo, orderInfo.EndCustPurchaseOrderNo, orderInfo.PayeeCarrierAccount, orderInfo.VoucherCode, orderInfo.ConfirmationEmail, orderInfo.RequestedQuoteInfo, orderInfo.TransferredCartInfo, orderInfo.CustomerContact, orderInfo.JaldetiaUserAccountInfo, orderInfo.JaldetiaCustomerAccountInfo, orderInfo.OwnedBy, orderInfo.CreatedBy, orderInfo.ModifiedBy, orderInfo.SubmittedBy, orderInfo.IsShared, orderInfo.LockInfo, orderInfo.IsOwnedByCurrentUser)
        { }

        /// <summary>
        /// Builds only the base part; RecipientInfo, ShippingAddress, CarrierInfo, OrderItems and
        /// the amounts keep their defaults (null or zero).
        /// </summary>
        protected OrderInfo(IOrderInfoBase orderInfo) : 
            base(orderInfo.OrderId, orderInfo.Title, orderInfo.Origins, orderInfo.CompatibilityVersion, orderInfo.PayeeOrderId, orderInfo.PurchaseOrderNo, orderInfo.Description, orderInfo.ExpiryDate, orderInfo.DateCreated, orderInfo.Status, orderInfo.DateSubmitted, orderInfo.Brands, orderInfo.EndCustPurchaseOrderNo, orderInfo.PayeeCarrierAccount, orderInfo.VoucherCode, orderInfo.ConfirmationEmail, orderInfo.CustomerContact, orderInfo.PurchasingAccountInfo, orderInfo.DateModified, orderInfo.OwnedBy, orderInfo.CreatedBy, orderInfo.ModifiedBy, orderInfo.SubmittedBy, orderInfo.IsShared, orderInfo.LockInfo, orderInfo.IsOwnedByCurrentUser)
        { }

        #endregion

        #region Properties
        /// <summary>
        /// These four have public setters and can be replaced after construction; a copy made
        /// earlier keeps the old references.
        /// </summary>
        public IRecipientInfo RecipientInfo { get; set; }
        public IShippingAddress ShippingAddress { get; set; }
        public ICarrierInfo CarrierInfo { get; set; }
        public IEnumerable<IOrderItemInfo> OrderItems { get; set; }
        /// <summary>
        /// Getter-only with no initializer in this part of the class, so it stays null unless it is
        /// set elsewhere in the partial class.
        /// </summary>
        public List<ISubOrderInfo> SubOrderInfos { get; }
        /// <summary>
        /// Getter-only; it is null unless it is assigned elsewhere in the partial class.
        /// </summary>
        public IShippingDetailsInfo ShippingDetailsInfo { get; }
        /// <summary>
        /// Getter-only; it is null unless it is assigned elsewhere in the partial class.
        /// </summary>
        public ZalveRoCartPaymentInfo PaymentInfo { get; }
        /// <summary>
        /// TotalMargin and Discount are not constructor parameters, and no constructor here reads
        /// them from the source. They start at 0, and a copy does not carry them over.
        /// </summary>
        public decimal Total { get; set; }
        public decimal TotalMargin { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Taxes { get; set; }
        public decimal ShippingCosts { get; set; }
        public decimal Discount { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Set only from outside; it is null after any constructor in this part of the class.
        /// </summary>
        public string CurrencySymbol { get; set; }
        public string PaymentTerms { get; private set; }
        public DateTime? RequestedDeliveryDate { get; private set; }
        public ISalesRepInfo SalesRepInfo { get; private set; }
        public IRequestedQuoteInfo RequestedQuoteInfo { get; set; }
        public ITransferredCartInfo TransferredCartInfo { get; set; }
        /// <summary>
        /// Reassigning either account property later changes only that property; this class does
        /// not recompute the purchasing account already passed to the base.
        /// </summary>
        public IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; set; }
        public IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; set; }
        /// <summary>
        /// Settable after construction and not passed in by the copy constructors, so it must be
        /// set separately.
        /// </summary>
        public OrderAvailabilityStatus OrderAvailabilityStatus { get; set; }
        #endregion
    }
}
