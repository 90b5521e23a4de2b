namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Constants;
    using Enumerations.Shop;
    [KnownType(typeof(PurchasingAccount.JaldetiaUserAccountInfo))]
    [KnownType(typeof(PurchasingAccount.JaldetiaCustomerAccountInfo))]
    [KnownType(typeof(PurchasingAccount.DistributorAccountInfo))]
    public partial class ECommerceServiceRequestContext
    {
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
        /// Gets or sets the distributor account info.
        /// </summary>
        /// <value>
        /// The distributor account info.
        /// </value>
        [DataMember]
        public IDistributorAccountInfo DistributorAccountInfo { get; set; }
    }
}
