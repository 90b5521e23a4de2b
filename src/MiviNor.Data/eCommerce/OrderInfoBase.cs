using System;
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.Data.eCommerce
{
    /// <summary>
    ///     Class containing order information.
    /// </summary>
    public class OrderInfoBase : IOrderInfoBase
    {
        /// <summary>
        ///     Order ID
        /// </summary>
        public long OrderId { get; private set; }

        /// <summary>
        ///     Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///     Origins
        /// </summary>
        public List<IOrderItemOriginInfo> Origins { get; private set; }

        /// <summary>
        ///     Compatibility version of origin
        /// </summary>
        public string CompatibilityVersion { get; private set; }

        /// <summary>
        ///     List of brands associated with the order
        /// </summary>
        public List<Brand> Brands { get; set; }

        /// <summary>
        ///     Payment provider's ID for the order
        /// </summary>
        public string PayeeOrderId { get; private set; }

        /// <summary>
        ///     Purchase order number
        /// </summary>
        public string PurchaseOrderNo { get; set; }

        /// <summary>
        /// Purchase order number of the end customer, kept apart from PurchaseOrderNo.
        /// </summary>
        public string EndCustPurchaseOrderNo { get; set; }

        /// <summary>
        ///     Specific contact person in customer's organization for order.
        /// </summary>
        public string CustomerContact { get; set; }

        /// <summary>
        ///     Account information of the carrier
        /// </summary>
        public string PayeeCarrierAccount { get; set; }

        /// <summary>
        ///     Voucher code to be associated with the order.
        /// </summary>
        public string VoucherCode { get; set; }

        /// <summary>
        ///     Confirmation Email
        /// </summary>
        public string ConfirmationEmail { get; set; }

        public string Description { get; set; }

        /// <summary>
        ///     Quote expiry date
        /// </summary>
        public DateTime? ExpiryDate { get; private set; }

        /// <summary>
        ///     Order status
        /// </summary>
        public OrderStatus Status { get; protected set; }

        /// <summary>
        ///     Type of checkout: Credit card or PO
        /// </summary>
        public CheckoutType CheckoutType { get; }

        /// <summary>
        /// Get-only and never assigned by any constructor here, so it always holds the enum's
        /// default value.
        /// </summary>
        public McPaymentChargeStatus PaymentChargeStatus { get; }

        /// <summary>
        ///     Purchasing Account related to the purchase of order
        /// </summary>
        public IPurchasingAccountInfo PurchasingAccountInfo { get; private set; }

        /// <summary>
        ///     Flag used to determine whether the baket is shared or not
        /// </summary>
        public bool? IsShared { get; set; } = null;

        /// <summary>
        ///     Lock information
        /// </summary>
        public ILockInfo LockInfo { get; private set; } = null;

        /// <summary>
        ///     Flag used to determine whether the quote or share cart is owned by current user
        /// </summary>
        public bool? IsOwnedByCurrentUser { get; private set; } = null;

        /// <summary>
        /// Local time, converted from the value passed to the constructor.
        /// </summary>
        public DateTime DateCreated { get; private set; }

        public DateTime DateModified { get; private set; }

        public DateTime? DateSubmitted { get; private set; }

        public string OwnedBy { get; private set; }

        public string CreatedBy { get; private set; }

        public string ModifiedBy { get; private set; }

        public string SubmittedBy { get; private set; }

        public OrderInfoBase(long orderId, string title, List<IOrderItemOriginInfo> origins, string compatibilityVersion,
            string payeeOrderId, string purchaseOrderNo, string description, DateTime? expiryDate, DateTime dateCreated,
            OrderStatus status, DateTime? dateSubmitted, List<Brand> brands,
            string endCustPurchaseOrderNo, string carrierAccount, string voucherCode, string confirmationEmail,
            string customerContact, IPurchasingAccountInfo purchasingAccountInfo, DateTime dateModified, string ownedBy,
            string createdBy, string modifiedBy, string submittedBy, bool? isShared = null, ILockInfo lockInfo = null,
            bool? isOwnedByCurrentUser = null)
        {
            // Apart from the three date conversions, every argument is stored exactly as given.
            // Null lists and strings are kept and are not replaced with empty ones.
            OrderId = orderId;
            Title = title;
            Origins = origins;
            CompatibilityVersion = compatibilityVersion;

            PayeeOrderId = payeeOrderId;
            PurchaseOrderNo = purchaseOrderNo;

            Description = description;

            ExpiryDate = expiryDate;

            // TimeZone.ToLocalTime treats an Unspecified or Utc value as UTC and returns a Local
            // value unchanged, so the stored time is always in the server's local zone. For
            // example, 12:00 UTC becomes 14:00 on a server at UTC+2.
            DateCreated = TimeZone.CurrentTimeZone.ToLocalTime(dateCreated);

            Status = status;

            // A null submission date stays null, because there is no Value to convert. Any other
            // value is shifted to local time in the same way as DateCreated.
            DateSubmitted = dateSubmitted == null ? dateSubmitted : TimeZone.CurrentTimeZone.ToLocalTime(dateSubmitted.Value);

            Brands = brands;
            EndCustPurchaseOrderNo = endCustPurchaseOrderNo;
            PayeeCarrierAccount = carrierAccount;

            VoucherCode = voucherCode;
            ConfirmationEmail = confirmationEmail;
            PurchasingAccountInfo = purchasingAccountInfo;
            CustomerContact = customerContact;

            // The modification date is converted the same way as the creation date, so the two can
            // be compared or ordered directly.
            DateModified = TimeZone.CurrentTimeZone.ToLocalTime(dateModified);

            OwnedBy = ownedBy;
            CreatedBy = createdBy;
            ModifiedBy = modifiedBy;
            SubmittedBy = submittedBy;

            // These three can be null, which means not known, unlike false. Callers that only pass
            // the required arguments get null for all three.
            IsShared = isShared;
            LockInfo = lockInfo;
            IsOwnedByCurrentUser = isOwnedByCurrentUser;
        }

        /// <summary>
        /// This copies another order through the public constructor, so its dates go through
        /// ToLocalTime again. That is harmless only because Local-kind values come back unchanged.
        /// Lists and the account object are passed on as references, not cloned.
        /// </summary>
        protected OrderInfoBase(IOrderInfoBase orderInfo) : this(orderInfo.OrderId, orderInfo.Title, orderInfo.Origins,
            orderInfo.CompatibilityVersion, orderInfo.PayeeOrderId, orderInfo.PurchaseOrderNo, orderInfo.Description,
            orderInfo.ExpiryDate,
            orderInfo.DateCreated, orderInfo.Status, orderInfo.DateSubmitted, orderInfo.Brands,
            orderInfo.EndCustPurchaseOrderNo, orderInfo.PayeeCarrierAccount, orderInfo.VoucherCode, orderInfo.ConfirmationEmail,
            orderInfo.CustomerContact, orderInfo.PurchasingAccountInfo, orderInfo.DateModified, orderInfo.OwnedBy,
            orderInfo.CreatedBy, orderInfo.ModifiedBy, orderInfo.SubmittedBy, orderInfo.IsShared, orderInfo.LockInfo,
            orderInfo.IsOwnedByCurrentUser)
        {
        }
    }
}
