namespace MiviNor.DataContracts.eCommerce
{
    using System;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using DataContractsInterface.eCommerce;

    /// <summary>
    ///     Represents Availability
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class Availability : IAvailability
    {
        /// <summary>
        /// Gets or sets the available quantity.
        /// </summary>
        /// <value>
        /// The available quantity.
        /// </value>
        [DataMember]
        public double AvailableQuantity { get; set; }

        /// <summary>
        /// Gets or sets the available on date.
        /// </summary>
        /// <value>
        /// The available on date.
        /// </value>
        [DataMember]
        public DateTime AvailableOnDate { get; set; }
    }
}
