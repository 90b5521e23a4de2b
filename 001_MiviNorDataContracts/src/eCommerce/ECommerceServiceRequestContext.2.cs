namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Constants;
    using Enumerations.Shop;

    /// <summary>
    ///     Represents the context of an e-commerce service request
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts"
    )]
    [KnownType(typeof(CustomerSearchFieldValue))]
    [KnownType(typeof(PurchasingAccount.JaldetiaUserAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(PurchasingAccount.DistributorAccountInfo))]
    public class ECommerceServiceRequestContext
    {
        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        /// <value>
        /// The credentials.
        /// </value>
        [DataMember]
        public CredentialsBase CredentialsBase { get; set; }
        /// <summary>
        /// Only this private short is a data member, so the wire carries the payment account type
        /// as its numeric value, not as an enum name. The PaymentAccountType property below has no
        /// DataMember attribute and is never serialized itself. Renaming this field changes the
        /// member name on the wire and breaks peers that expect the old one.
        /// </summary>
        [DataMember]
        private short _paymentAccountType;

        /// <summary>
        /// Gets or sets the type of the payment account.
        /// </summary>
        /// <value>
        /// The type of the payment account.
        /// </value>
        public PaymentAccountType PaymentAccountType
        {
            // The cast is unchecked: a number received from a peer that has no matching
            // PaymentAccountType member comes back as that raw value rather than failing. A record
            // deserialized without this member reads as 0.
            get { return (PaymentAccountType) _paymentAccountType; }
            // The value is narrowed to short, so the enum's values must fit in a short to
            // round-trip; a larger one would be truncated silently.
            set { _paymentAccountType = (short) value; }
        }

        /// <summary>
        /// Gets or sets the recipient information.
        /// </summary>
        /// <value>
        /// The recipient information.
        /// </value>
        [DataMember]
        public RecipientInfo RecipientInfo { get; set; }

        /// <summary>
        /// Gets or sets the shipping address.
        /// </summary>
        /// <value>
        /// The shipping address.
        /// </value>
        [DataMember]
        public ShippingAddress ShippingAddress { get; set; }

        /// <summary>
        /// Gets or sets the carrier information.
        /// </summary>
        /// <value>
        /// The carrier information.
        /// </value>
        [DataMember]
        public CarrierInfo CarrierInfo { get; set; }

        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>
        /// The order id.
        /// </value>
        [DataMember]
        public long OrderId { get; set; }

        /// <summary>
        /// Gets or sets the order information requests.
        /// </summary>
        /// <value>
        /// The order information requests.
        /// </value>
        [DataMember]
        public IList<OrderInfoRequests> OrderInfoRequests { get; set; }

        /// <summary>
        /// Gets or sets the query context fields.
        /// </summary>
        /// <value>
        /// The query context values.
        /// </value>
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        /// <summary>
        /// A flag to be sent to JALDETIA to treat this request as test/validation only
        /// </summary>
        [DataMember]
        public bool IsECommerceTestMode { get; set; }

        /// <summary>
        /// Document Email field (for Send Quote action)
        /// </summary>
        [DataMember]
        public string EmailAddressToSendDocTo { get; set; }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        [DataMember]
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the customer search field values.
        /// </summary>
        /// <value>
        /// The customer search field values.
        /// </value>
        [DataMember]
        public IList<ICustomerSearchFieldValue> CustomerSearchFieldValues { get; set; }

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
    }
}
