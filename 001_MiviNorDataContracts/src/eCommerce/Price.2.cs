namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Represents a Price
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class Price : IPrice
    {
        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>
        /// The unit of measure.
        /// </value>
        [DataMember]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the unit list price.
        /// </summary>
        /// <value>
        /// The unit list price.
        /// </value>
        [DataMember]
        public decimal UnitListPrice { get; set; }

        /// <summary>
        /// Gets or sets the unit net price.
        /// </summary>
        /// <value>
        /// The unit net price.
        /// </value>
        [DataMember]
        public decimal UnitNetPrice { get; set; }

        /// <summary>
        /// Gets or sets the extended net price.
        /// </summary>
        /// <value>
        /// The extended net price.
        /// </value>
        [DataMember]
        public decimal ExtendedNetPrice { get; set; }

        /// <summary>
        /// Gets or sets the discount.
        /// </summary>
        /// <value>
        /// The discount.
        /// </value>
        [DataMember]
        public decimal Discount { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        [DataMember]
        public string Currency { get; set; }
    }
}
