namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Represents a PriceAndAvailability
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(Price))]
    [KnownType(typeof(Weight))]
    [KnownType(typeof(Availability))]
    public class PriceAndAvailability : IPriceAndAvailability
    {
        /// <summary>
        /// Gets or sets the item row number.
        /// </summary>
        /// <value>
        /// The item row number.
        /// </value>
        [DataMember]
        public int ItemRowNumber { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the requested quantity.
        /// </summary>
        /// <value>
        /// The requested quantity.
        /// </value>
        [DataMember]
        public double RequestedQuantity { get; set; }

        /// <summary>
        /// Gets or sets the pricing.
        /// </summary>
        /// <value>
        /// The pricing.
        /// </value>
        [DataMember]
        public IPrice Price { get; set; }

        /// <summary>
        /// Gets or sets the weigth.
        /// </summary>
        /// <value>
        /// The weight.
        /// </value>
        [DataMember]
        public IWeight Weight { get; set; }

        /// <summary>
        /// Gets or sets the availabilities.
        /// </summary>
        /// <value>
        /// The availabilities.
        /// </value>
        [DataMember]
        public IList<IAvailability> Availabilities { get; set; }

        /// <summary>
        /// Gets or sets the warnings and errors.
        /// </summary>
        /// <value>
        /// The warnings and errors.
        /// </value>
        [DataMember]
        public Dictionary<AppMessageType, List<string>> WarningsAndErrors { get; set; }
    }
}
