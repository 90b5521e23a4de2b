namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;

    using DataContractsInterface.eCommerce;
    using Enumerations.Shop;

    /// <summary>
    /// Payment account information
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class PaymentAccountInfo: IPaymentAccountInfo
    {
        /// <summary>
        /// Gets or sets the account identifier.
        /// </summary>
        /// <value>
        /// The account identifier.
        /// </value>
        [DataMember]
        public long AccountId { get; set; }

        /// <summary>
        /// Gets or sets the name of the account.
        /// </summary>
        /// <value>
        /// The name of the account.
        /// </value>
        [DataMember]
        public string AccountName { get; set; }

        /// <summary>
        /// The account type travels as this private short, not as the enum. AccountType below is
        /// not a data member, so this field name is what peers see on the wire.
        /// </summary>
        [DataMember]
        private short _accountType;

        /// <summary>
        /// Gets or sets the type of the account.
        /// </summary>
        /// <value>
        /// The type of the account.
        /// </value>
        public PaymentAccountType AccountType
        {
            // An unchecked cast: a number with no matching PaymentAccountType member is returned
            // as is, and a missing member reads as 0.
            get { return (PaymentAccountType) _accountType; }
            // The enum is narrowed to short, so only values that fit in a short survive the round
            // trip.
            set { _accountType = (short) value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is internal.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is internal; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsInternal { get; set; }
    }
}
