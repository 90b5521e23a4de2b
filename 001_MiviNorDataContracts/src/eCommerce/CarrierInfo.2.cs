namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Carrier information
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class CarrierInfo : ICarrierInfo
    {
        /// <summary>
        /// Gets or sets the carrier identifier.
        /// </summary>
        /// <value>
        /// The carrier identifier.
        /// </value>
        [DataMember]
        public string CarrierId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the account no.
        /// </summary>
        /// <value>
        /// The account no.
        /// </value>
        [DataMember]
        public string AccountNo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsDefault { get; set; }
    }
}
