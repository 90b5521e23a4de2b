namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;

    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Recipient information
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(ShippingAddress))]
    public class RecipientInfo : RecipientInfoBase, IRecipientInfo
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        [DataMember]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Gets or sets the distribution channel.
        /// </summary>
        /// <value>
        /// The distribution channel.
        /// </value>
        [DataMember]
        public string DistributionChannel { get; set; }
        /// <summary>
        /// Gets or sets the division.
        /// </summary>
        /// <value>
        /// The division.
        /// </value>
        [DataMember]
        public string Division { get; set; }
        /// <summary>
        /// Gets or sets the payment terms.
        /// </summary>
        /// <value>
        /// The payment terms.
        /// </value>
        [DataMember]
        public string PaymentTerms { get; set; }

        /// <summary>
        /// Gets or sets the shipping address.
        /// </summary>
        /// <value>
        /// The shipping address.
        /// </value>
        [DataMember]
        public IShippingAddress ShippingAddress { get; set; }
        /// <summary>
        /// Gets or sets the number of users.
        /// </summary>
        /// <value>
        /// The number of users.
        /// </value>
        [DataMember]
        public int NumberOfUsers { get; set; }

        /// <summary>
        /// Gets or sets the number of orders.
        /// </summary>
        /// <value>
        /// The number of orders.
        /// </value>
        [DataMember]
        public int NumberOfOrders { get; set; }

        /// <summary>
        /// Gets or sets the number of quotes.
        /// </summary>
        /// <value>
        /// The number of quotes.
        /// </value>
        [DataMember]
        public int NumberOfQuotes { get; set; }
    }
}
