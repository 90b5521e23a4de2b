/*
 * A plain data object implementing the extended order info interfaces. Every member is an
 * auto-property with no logic. Each value is whatever a caller assigns, or the type's default for
 * the get-only members and anything left unset. Nothing here validates a value or keeps two
 * properties consistent with each other.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.MobilePresenters.Stubs
{
    public class OrderInfoStub : IOrderInfoExtended, IOrderInfo, IOrderInfoBase
    {
        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        public long OrderId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Collection properties such as this one, Brands and OrderItems start as null, not empty.
        /// </summary>
        public List<IOrderItemOriginInfo> Origins { get; set; }
        public string CompatibilityVersion { get; set; }
        public Brand Brand { get; set; }
        public List<Brand> Brands { get; set; }
        public string PayeeOrderId { get; set; }
        public string PurchaseOrderNo { get; set; }
        public string EndCustPurchaseOrderNo { get; set; }
        public string CustomerContact { get; set; }
        public string PayeeCarrierAccount { get; set; }
        public string VoucherCode { get; set; }
        public string ConfirmationEmail { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable dates stay null until set. DateCreated and DateModified default to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public OrderStatus Status { get; set; }
        /// <summary>
        /// Get-only with no initializer or constructor, so CheckoutType and PaymentChargeStatus
        /// always hold their enums' default value.
        /// </summary>
        public CheckoutType CheckoutType { get; }
        public McPaymentChargeStatus PaymentChargeStatus { get; }
        public IPurchasingAccountInfo PurchasingAccountInfo { get; set; }
        /// <summary>
        /// IsShared and IsOwnedByCurrentUser are nullable, so null is a third state apart from true
        /// and false.
        /// </summary>
        public bool? IsShared { get; set; }
        public ILockInfo LockInfo { get; set; }
        public bool? IsOwnedByCurrentUser { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime? DateSubmitted { get; set; }
        public string OwnedBy { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public string SubmittedBy { get; set; }
        public IRecipientInfo RecipientInfo { get; set; }
        public IShippingAddress ShippingAddress { get; set; }
        public ICarrierInfo CarrierInfo { get; set; }
        public IEnumerable<IOrderItemInfo> OrderItems { get; set; }
        /// <summary>
        /// SubOrderInfos and ShippingDetailsInfo always read null, and PaymentInfo reads its type's
        /// default, since these get-only properties are never set.
        /// </summary>
        public List<ISubOrderInfo> SubOrderInfos { get; }
        public IShippingDetailsInfo ShippingDetailsInfo { get; }
        public ZalveRoCartPaymentInfo PaymentInfo { get; }
        /// <summary>
        /// All amounts start at 0. Nothing here derives Total from Subtotal, Taxes, ShippingCosts
        /// or Discount.
        /// </summary>
        public decimal Total { get; set; }
        public decimal TotalMargin { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Taxes { get; set; }
        public decimal ShippingCosts { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Currency and CurrencySymbol are independent strings, and neither is checked against the
        /// other.
        /// </summary>
        public string Currency { get; set; }
        public string CurrencySymbol { get; set; }
        public string PaymentTerms { get; set; }
        public DateTime? RequestedDeliveryDate { get; set; }
        public ISalesRepInfo SalesRepInfo { get; set; }
        public IRequestedQuoteInfo RequestedQuoteInfo { get; set; }
        public IJaldetiaUserAccountInfo JaldetiaUserAccountInfo { get; set; }
        public IJaldetiaCustomerAccountInfo JaldetiaCustomerAccountInfo { get; set; }
        public OrderAvailabilityStatus OrderAvailabilityStatus { get; set; }
        public IUser Owner { get; set; }
        public IPurchasingAccountInfoExt PurchasingAccountInfoExt { get; set; }
        public ITransferredCartInfo TransferredCartInfo { get; set; }
    }
}
