namespace MiviNor.DataContracts.eCommerce
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Enumerations.Constants;
    using DataContractsInterface.eCommerce;

    /// <summary>
    /// Represents an ECommerceServiceResult
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(OrderInfo))]
    public class ECommerceServiceResult : IECommerceServiceResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        [DataMember]
        public IOrderInfo OrderInfo { get; set; }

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
