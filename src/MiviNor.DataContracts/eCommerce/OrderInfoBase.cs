/*
 * Header shared by orders: id, title, item origins, purchase-order numbers, contact, voucher,
 * status, checkout type, payment charge state, purchasing account, lock and sharing flags, and
 * creation, modification and submission stamps. Most enum-valued properties are not data members
 * themselves; each reads and writes a private short field that is, so the wire carries plain
 * numbers. Renaming an enum member leaves the payload unchanged, while renumbering one changes
 * what existing data means.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof (PurchasingAccountInfo))]
    [KnownType(typeof(OrderItemOriginInfo))]
    public partial class OrderInfoBase : IOrderInfoBase
    {
        #region Data Members
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public List<IOrderItemOriginInfo> Origins { get; set; }
        [DataMember]
        public string CompatibilityVersion { get; set; }
        /// <summary>
        /// Casting to and from the backing short accepts any number, including ones with no named
        /// enum member, and an enum value outside the short range would not survive the cast.
        /// </summary>
        public ClientAppPrivateLabel ClientAppPrivateLabel
        {
            get { return (ClientAppPrivateLabel)_clientAppPrivateLabelId; }
            set { _clientAppPrivateLabelId = (short)value; }
        }
        public ApplicationType ApplicationType
        {
            get { return (ApplicationType)_applicationTypeId; }
            set { _applicationTypeId = (short)value; }
        }
        /// <summary>
        /// Still serialized despite the Obsolete mark, so it travels beside _brands; the two are
        /// separate fields and nothing here keeps them in step.
        /// </summary>
        [Obsolete]
        [DataMember]
        private short _brand;
        [Obsolete]
        public Brand Brand { get { return (Brand)_brand; } set { _brand = (short)value; } }

        [DataMember] private List<short> _brands;
        public List<Brand> Brands
        {
            // Builds a new list on every read, so Brands.Add(x) changes only the returned copy and
            // must be followed by assigning the whole list back. A null backing field yields null.
            get
            {
                return _brands == null ? null : _brands.Select(b => (Brand)b).ToList();   
            }
            set
            {
                // Null stays null; otherwise each Brand is stored as its short value in a fresh
                // list, so later changes to the caller's list are not seen.
                _brands = value?.Select(b => (short) b).ToList();
            }
        }
        [DataMember]
        public string PayeeOrderId { get; set; }
        [DataMember]
        public string PurchaseOrderNo { get; set; }
        [DataMember]
        public string EndCustPurchaseOrderNo { get; set; }
        [DataMember]
        public string CustomerContact { get; set; }
        [DataMember]
        public string PayeeCarrierAccount { get; set; }
        [DataMember]
        public string VoucherCode { get; set; }
        [DataMember]
        public string ConfirmationEmail { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> ExpiryDate { get; set; }
        [DataMember]
        private short _orderStatus;
        public OrderStatus Status { get { return (OrderStatus)_orderStatus; } set { _orderStatus = (short)value; } }
        [DataMember]
        private short _checkoutType;
        public CheckoutType CheckoutType { get { return (CheckoutType)_checkoutType; } set { _checkoutType = (short)value; } }
        [DataMember]
        public McPaymentChargeStatus PaymentChargeStatus { get; set; }
        [DataMember]
        public IPurchasingAccountInfo PurchasingAccountInfo { get; set; }
        [DataMember]
        public bool? IsShared { get; set; }
        [DataMember]
        public ILockInfo LockInfo { get; set; }
        [DataMember]
        public bool? IsOwnedByCurrentUser { get; set; }
        [DataMember]
        public System.DateTime DateCreated { get; set; }
        [DataMember]
        public System.DateTime DateModified { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> DateSubmitted { get; set; }
        [DataMember]
        public string OwnedBy { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
        [DataMember]
        public string SubmittedBy { get; set; }
        /// <summary>
        /// Backing fields for ClientAppPrivateLabel and ApplicationType; they stay 0 until set, so
        /// those properties read as the enum value 0 maps to.
        /// </summary>
        [DataMember]
        private short _clientAppPrivateLabelId;
        [DataMember]
        private short _applicationTypeId;
        #endregion
    }
}
