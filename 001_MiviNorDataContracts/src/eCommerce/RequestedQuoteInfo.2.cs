namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Represents a RequestedQuoteInfo
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(DistributorInfo))]
    public class RequestedQuoteInfo: IRequestedQuoteInfo
    {
        /// <summary>
        /// Gets or sets the distributor info.
        /// </summary>
        /// <value>
        /// The distributor info.
        /// </value>
        [DataMember]
        public IEnumerable<IDistributorInfo> DistributorInfos { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        [DataMember]
        public string Message { get; set; }

    }
}
