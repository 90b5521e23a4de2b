/*
 * Builds order objects that also carry the owning user and a wrapper around the purchasing
 * account. Instances come from one of two places. The public constructors wrap an existing order
 * or base order: the parent constructor copies the source, and then PurchasingAccountInfoExt is
 * derived from the source's account. The nested fluent builder collects field values and passes
 * them all to the private constructor in a single Build call. CreateOrderInfoExtended is a
 * shortcut that fills the builder with cart defaults, and the builder checks nothing, so any field
 * never set reaches the constructor at its default value.
 */
using System;
using System.Collections.Generic;

using MiviNor.Data.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Data.eCommerce
{
    /// <summary>
    ///     Class containing order information.
    /// </summary>
    public class OrderInfoExtended : OrderInfo, IOrderInfoExtended
    {
        /// <summary>
        ///     Owner of order. (Each order corresponds to a user)
        /// </summary>
        public IUser Owner { get; private set; }
        /// <summary>
        /// Both public constructors set this from the source's purchasing account and leave it null
        /// when the source has none. It has a public setter, so callers can replace it after
        /// construction.
        /// </summary>
        public IPurchasingAccountInfoExt PurchasingAccountInfoExt { get; set; }

        /// <summary>
        /// Only OrderInfoBuilder.Build reaches this constructor. Each argument up to
        /// customerContact is forwarded by position to the parent constructor, followed by nine
        /// nulls for the parent's trailing parameters. Many adjacent parameters share a type
        /// (strings, decimals, dates), so swapping two of them here or in Build would still compile
        /// but would put values in the wrong fields.
        /// </summary>
        private OrderInfoExtended(long orderId, string title, List<IOrderItemOriginInfo> origins,
            string compatibilityVersion, string payeeOrderId, string purchaseOrderNo, string description,
            IRecipientInfo recipientInfo,
            IShippingAddress shippingAddress, ICarrierInfo carrierInfo, DateTime expiryDate,
            IEnumerable<IOrderItemInfo> quoteItems, decimal total, decimal subtotal, decimal taxes,
            decimal shippingCosts, string currency, string paymentTerms, DateTime dateCreated, DateTime dateModified,
            OrderStatus status, DateTime? dateSubmitted, DateTime? requestedDeliveryDate, List<Brand> brands,
            ISalesRepInfo salesRepInfo, string endCustPurchaseOrderNo,
            string carrierAccount, string voucherCode, string confirmationEmail, IRequestedQuoteInfo requestedQuoteInfo,
            ITransferredCartInfo transferredCartInfo, string customerContact, IPurchasingAccountInfoExt purchasingAccountInfo,
            List<IJaldetiaUserInfo> selectedJaldetiaUserInfos) :
            base(orderId, title, origins, compatibilityVersion, payeeOrderId, purchaseOrderNo, description, recipientInfo,
                shippingAddress, carrierInfo, expiryDate, quoteItems,
                total, subtotal, taxes, shippingCosts, currency, paymentTerms, dateCreated, dateModified, status, dateSubmitted, requestedDeliveryDate, brands,
                salesRepInfo, endCustPurchaseOrderNo, carrierAccount, voucherCode, confirmationEmail,
                requestedQuoteInfo, transferredCartInfo,
                customerContact, null, null, null, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Wraps a full order. The parent copies the source, then the owner is attached and the
        /// account wrapper is built from one of the source's type-specific account properties
        /// instead of from PurchasingAccountInfo itself.
        /// </summary>
        public OrderInfoExtended(IOrderInfo orderInfo, IUser owner) : base(orderInfo)
        {
            Owner = owner;

            // Starts null because the switch below assigns it only for the four listed account
            // types.
            IPurchasingAccountInfo purchingAccountInfoInterface = null;
            if (orderInfo.PurchasingAccountInfo != null)
            {
                // An account type outside the listed cases matches nothing, so the variable keeps
                // its null value.
                switch (orderInfo.PurchasingAccountInfo.Type)
                {
                    // Both user-type accounts use the source's JaldetiaUserAccountInfo.
                    case Enumerations.Shop.PurchasingAccountType.JALDETIA_CUSTOMER:
                    case Enumerations.Shop.PurchasingAccountType.JALDETIA_USER:
                        purchingAccountInfoInterface = orderInfo.JaldetiaUserAccountInfo;
                        break;
                    // Card and PO customer accounts use the source's JaldetiaCustomerAccountInfo.
                    case Enumerations.Shop.PurchasingAccountType.JALDETIA_CUSTOMER_CREDIT_CARD:
                    case Enumerations.Shop.PurchasingAccountType.JALDETIA_CUSTOMER_PO:
                        purchingAccountInfoInterface = orderInfo.JaldetiaCustomerAccountInfo;
                        break;
                }
            }

            // The null test checks the source's PurchasingAccountInfo, not the variable chosen by
            // the switch. A source with an account therefore has the factory called even when the
            // switch picked nothing, while a source without one gets null and the factory is not
            // called.
            this.PurchasingAccountInfoExt = orderInfo.PurchasingAccountInfo != null ? Data.PurchasingAccount.PurchasingAccountInfoExt.CreatePurchasingAccountInfoExt(purchingAccountInfoInterface) : null;
        }


        /// <summary>
        /// Wraps a base order, which exposes no type-specific account properties. The source's
        /// PurchasingAccountInfo goes straight to the factory, with no type switch, and only when
        /// it is non-null.
        /// </summary>
        public OrderInfoExtended(IOrderInfoBase orderInfo, IUser owner) : base(orderInfo)
        {
            Owner = owner;
            this.PurchasingAccountInfoExt = orderInfo.PurchasingAccountInfo != null ? Data.PurchasingAccount.PurchasingAccountInfoExt.CreatePurchasingAccountInfoExt(orderInfo.PurchasingAccountInfo) : null;
        }

        /// <summary>
        /// Creates a new cart for the given user with status CART and a fresh one-element brand
        /// list. Expiry, created and modified dates come from three separate DateTime.Now calls, so
        /// they can differ by a few ticks. Nothing sets the order id, title, amounts or addresses
        /// here, so they keep the builder's defaults: 0 for the id and amounts and null for the
        /// rest.
        /// </summary>
        public static OrderInfoExtended CreateOrderInfoExtended(string purchaseOrderNo, string description,
            string payeeOrderId, IUser user, string customerContact, IPurchasingAccountInfoExt purchasingAccountInfoExt = null)
        {
            OrderInfoBuilder builder = new OrderInfoBuilder();

            // Each call returns the same builder, so the whole chain writes into one instance
            // before Build reads it.
            builder.PurchaseOrderNo(purchaseOrderNo).
                Description(description).
                PayeeOrderId(payeeOrderId).
                ExpiryDate(DateTime.Now).
                DateCreated(DateTime.Now).
                DateModified(DateTime.Now).
                Status(OrderStatus.CART).
                Brands(new List<Brand>() {Brand.MCMASTER}).
                Owner(user).
                PurchasingAccountInfo(purchasingAccountInfoExt).
                CustomerContact(customerContact);

            // Besides the constructor arguments, Build also applies the user stored by
            // Owner(user).
            return builder.Build();
        }

        /// <summary>
        /// A mutable collector for the private constructor's arguments. Each method stores one
        /// value and returns this, so a later call for the same field overwrites an earlier one.
        /// Lists and other references are stored as given and not copied by the builder. Build can
        /// be called more than once, and each call creates a new order from the values held at that
        /// moment.
        /// </summary>
        public class OrderInfoBuilder
        {
            /// <summary>
            /// A field that is never set keeps its C# default when Build runs: 0 for _orderId and
            /// the decimal amounts, null for references and nullable dates, the zero value of
            /// OrderStatus for _status, and DateTime.MinValue for _expiryDate, _dateCreated and
            /// _dateModified.
            /// </summary>
            private long _orderId;
            private string _title;
            private List<IOrderItemOriginInfo> _origins;
            private string _compatibilityVersion;

            private string _payeeOrderId;
            private string _purchaseOrderNo;
            private string _description;
            private IRecipientInfo _recipientInfo;
            private IShippingAddress _shippingAddress;
            private ICarrierInfo _carrierInfo;
            private DateTime _expiryDate;
            /// <summary>
            /// A lazily evaluated sequence passed in here is stored as it is; the builder never
            /// enumerates it.
            /// </summary>
            private IEnumerable<IOrderItemInfo> _quoteItems;
            private decimal _total;
            private decimal _subtotal;
            private decimal _taxes;
            private decimal _shippingCosts;
            private string _currency;
            private string _paymentTerms;
            private DateTime _dateCreated;
            private DateTime _dateModified;
            private OrderStatus _status;
            private DateTime? _dateSubmitted;
            private DateTime? _requestedDeliveryDate;
            private List<Brand> _brands;
            private ISalesRepInfo _salesRepInfo;
            private string _endCustPurchaseOrderNo;
            private string _carrierAccount;
            private string _voucherCode;
            private string _confirmationEmail;
            private IRequestedQuoteInfo _requestedQuoteInfo;
            private ITransferredCartInfo _transferredCartInfo;

            /// <summary>
            /// Unlike the other fields, _owner is not a constructor argument. Build applies it
            /// afterwards through an object initializer.
            /// </summary>
            private IUser _owner;
            private IPurchasingAccountInfoExt _purchasingAccountInfo;
            private List<IJaldetiaUserInfo> _selectedJaldetiaUserInfos;

            private string _customerContact;

            public OrderInfoBuilder Owner(IUser owner)
            {
                _owner = owner;
                return this;
            }


            public OrderInfoBuilder OrderId(long orderId)
            {
                _orderId = orderId;
                return this;
            }

            public OrderInfoBuilder Title(string title)
            {
                _title = title;
                return this;
            }

            public OrderInfoBuilder Origins(List<IOrderItemOriginInfo> origins)
            {
                _origins = origins;
                return this;
            }

            public OrderInfoBuilder CompatibilityVersion(string compatibilityVersion)
            {
                _compatibilityVersion = compatibilityVersion;
                return this;
            }

            public OrderInfoBuilder PayeeOrderId(string orderId)
            {
                _payeeOrderId = orderId;
                return this;
            }

            public OrderInfoBuilder PurchaseOrderNo(string purchaseOrderNo)
            {
                _purchaseOrderNo = purchaseOrderNo;
                return this;
            }

            public OrderInfoBuilder Description(string description)
            {
                _description = description;
                return this;
            }

            public OrderInfoBuilder RecipientInfo(IRecipientInfo recipientInfo)
            {
                _recipientInfo = recipientInfo;
                return this;
            }

            public OrderInfoBuilder ShippingAddress(IShippingAddress shippingAddress)
            {
                _shippingAddress = shippingAddress;
                return this;
            }

            public OrderInfoBuilder CarrierInfo(ICarrierInfo carrierInfo)
            {
                _carrierInfo = carrierInfo;
                return this;
            }

            public OrderInfoBuilder ExpiryDate(DateTime expiryDate)
            {
                _expiryDate = expiryDate;
                return this;
            }

            public OrderInfoBuilder QuoteItems(IEnumerable<IOrderItemInfo> quoteItems)
            {
                _quoteItems = quoteItems;
                return this;
            }

            public OrderInfoBuilder Total(decimal total)
            {
                _total = total;
                return this;
            }

            public OrderInfoBuilder Subtotal(decimal subTotal)
            {
                _subtotal = subTotal;
                return this;
            }

            public OrderInfoBuilder Taxes(decimal taxes)
            {
                _taxes = taxes;
                return this;
            }

            public OrderInfoBuilder ShippingCosts(decimal shippingCosts)
            {
                _shippingCosts = shippingCosts;
                return this;
            }

            public OrderInfoBuilder Currency(string currency)
            {
                _currency = currency;
                return this;
            }

            public OrderInfoBuilder PaymentTerms(string paymentTerms)
            {
                _paymentTerms = paymentTerms;
                return this;
            }

            public OrderInfoBuilder DateCreated(DateTime dateCreated)
            {
                _dateCreated = dateCreated;
                return this;
            }

            public OrderInfoBuilder DateModified(DateTime dateModified)
            {
                _dateModified = dateModified;
                return this;
            }

            public OrderInfoBuilder Status(OrderStatus status)
            {
                _status = status;
                return this;
            }

            public OrderInfoBuilder DateSubmitted(DateTime? dateSubmitted)
            {
                _dateSubmitted = dateSubmitted;
                return this;
            }

            public OrderInfoBuilder RequestedDeliveryDate(DateTime? requestedDeliveryDate)
            {
                _requestedDeliveryDate = requestedDeliveryDate;
                return this;
            }

            public OrderInfoBuilder Brands(List<Brand> brands)
            {
                _brands = brands;
                return this;
            }


            public OrderInfoBuilder SalesRepInfo(ISalesRepInfo salesRepInfo)
            {
                _salesRepInfo = salesRepInfo;
                return this;
            }

            public OrderInfoBuilder EndCustPurchaseOrderNo(string endCustomerPurchaseOrderNo)
            {
                _endCustPurchaseOrderNo = endCustomerPurchaseOrderNo;
                return this;
            }

            public OrderInfoBuilder CarrierAccount(string carrierAccount)
            {
                _carrierAccount = carrierAccount;
                return this;
            }

            public OrderInfoBuilder VoucherCode(string voucherCode)
            {
                _voucherCode = voucherCode;
                return this;
            }

            public OrderInfoBuilder ConfirmationEmail(string confirmationEmail)
            {
                _confirmationEmail = confirmationEmail;
                return this;
            }

            public OrderInfoBuilder RequestedQuoteInfo(IRequestedQuoteInfo quoteInfo)
            {
                _requestedQuoteInfo = quoteInfo;
                return this;
            }

            public OrderInfoBuilder TransferredCartInfo(ITransferredCartInfo cartInfo)
            {
                _transferredCartInfo = cartInfo;
                return this;
            }

            public OrderInfoBuilder CustomerContact(string customerContact)
            {
                _customerContact = customerContact;
                return this;
            }

            public OrderInfoBuilder PurchasingAccountInfo(IPurchasingAccountInfoExt purchasingAccountInfo)
            {
                _purchasingAccountInfo = purchasingAccountInfo;
                return this;
            }

            public OrderInfoBuilder SelectedJaldetiaUserInfos(List<IJaldetiaUserInfo> selectedJaldetiaUserInfos)
            {
                _selectedJaldetiaUserInfos = selectedJaldetiaUserInfos;
                return this;
            }

            /// <summary>
            /// The object initializer runs after the private constructor returns, so Owner is still
            /// null during construction and is set immediately afterwards. The builder can write to
            /// Owner's private setter because a nested class can access its containing class's
            /// private members.
            /// </summary>
            public OrderInfoExtended Build()
            {
                return new OrderInfoExtended(_orderId, _title, _origins, _compatibilityVersion, _payeeOrderId,
                    _purchaseOrderNo, _description, _recipientInfo, _shippingAddress, _carrierInfo, _expiryDate,
                    _quoteItems, _total, _subtotal, _taxes, _shippingCosts, _currency, _paymentTerms, _dateCreated,
                    _dateModified, _status, _dateSubmitted, _requestedDeliveryDate, _brands, _salesRepInfo, _endCustPurchaseOrderNo,
                    _carrierAccount, _voucherCode, _confirmationEmail, _requestedQuoteInfo, _transferredCartInfo, _customerContact, _purchasingAccountInfo, _selectedJaldetiaUserInfos)
                {
                    Owner = _owner
                };
            }
        }
    }
}
