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
    public class RecipientInfoBase : IRecipientInfoBase
    {
        /// <summary>
        /// Gets or sets the recipient identifier.
        /// </summary>
        /// <value>
        /// The recipient identifier.
        /// </value>
        [DataMember]
        public string RecipientId { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the sales organization.
        /// </summary>
        /// <value>
        /// The sales organization.
        /// </value>
        [DataMember]
        public string SalesOrganization { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is default recipient.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsDefault { get; set; }
    }
}
