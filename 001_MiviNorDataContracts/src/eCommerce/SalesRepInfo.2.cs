namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Contact for the sales rep
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class SalesRepInfo: ISalesRepInfo
    {
        /// <summary>
        /// Gets or sets the sales rep phone number.
        /// </summary>
        /// <value>
        /// The sales rep phone number.
        /// </value>
        [DataMember]
        public string SalesRepPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the sales rep email address.
        /// </summary>
        /// <value>
        /// The sales rep email address.
        /// </value>
        [DataMember]
        public string SalesRepEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the sales office phone number.
        /// </summary>
        /// <value>
        /// The sales office phone number.
        /// </value>
        [DataMember]
        public string SalesOfficePhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the sales office email address.
        /// </summary>
        /// <value>
        /// The sales office email address.
        /// </value>
        [DataMember]
        public string SalesOfficeEmailAddress { get; set; }

    }
}
