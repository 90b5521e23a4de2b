namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Represents a DistributorInfo
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class DistributorInfo: IDistributorInfo
    {
        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        [DataMember]
        public string EmailAddress { get; set; }

    }
}
