using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using System;
using System.Collections.Generic;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContractsInterface.eCommerce
{
    /// <summary>
    /// Header fields of an order, shared by every order view.
    /// </summary>
    public interface IOrderInfoBase
    {
        long OrderId { get; }
        string Title { get; set; }
        List<IOrderItemOriginInfo> Origins { get; }
        /// <summary>
        /// Version used to check whether the order data is compatible.
        /// </summary>
        string CompatibilityVersion { get; }
        List<Brand> Brands { get; set; }

        /// <summary>
        /// ID (Name) of an order created locally on payee.
        /// </summary>
        /// <remarks>
        /// This property is not used in Ver 2.0 since we don't have internal orders anymore.
        /// </remarks>
        string PayeeOrderId { get; }

        /// <summary>
        /// No. of a Purchase Order provided by a customer if he is placing an external (net-new only) order. [It is going to be one and the same for all net-new items of this order].
        /// </summary>
        string PurchaseOrderNo { get;set; }

        /// <summary>
        /// No. of a Purchase Order provided by customer's clinet...
        /// </summary>
        string EndCustPurchaseOrderNo { get; set; }
        /// <summary>
        /// Contact person given for the order.
        /// </summary>
        string CustomerContact { get; set; }

        /// <summary>
        /// This property is used only when an order is being submitted to a payee.
        /// If applicable, customer's carrier account is submitted to Payee's ERP.
        /// This carrier account is used when sending goods back to the customer.
        /// </summary>
        /// <remarks>
        /// For API backward compatibility value of this property is set to properties of all order item infos.
        /// </remarks>
        string PayeeCarrierAccount { get; set; }

        /// <summary>
        /// Voucher code applied to the order.
        /// </summary>
        string VoucherCode { get; set; }

        string ConfirmationEmail { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Null when the order never expires.
        /// </summary>
        DateTime? ExpiryDate { get;  } 

        OrderStatus Status { get; }

        /// <summary>
        /// The account the order is charged to; it may be either a user or a customer account.
        /// </summary>
        IPurchasingAccountInfo PurchasingAccountInfo { get; }

        /// <summary>
        /// Null means sharing and ownership are unknown, not false.
        /// </summary>
        bool? IsShared { get; }
        bool? IsOwnedByCurrentUser { get; }
        /// <summary>
        /// Lock state, so that concurrent edits can be prevented.
        /// </summary>
        ILockInfo LockInfo { get; }

        /// <summary>
        /// Order Item datetime creation info
        /// </summary>
        DateTime DateCreated { get; }
        /// <summary>
        /// Not nullable, so it always holds a value; DateSubmitted stays null until the order is
        /// submitted.
        /// </summary>
        DateTime DateModified { get; }
        DateTime? DateSubmitted { get; }
        string OwnedBy { get; }
        string CreatedBy { get; }
        string ModifiedBy { get; }
        string SubmittedBy { get; }
    }
}
