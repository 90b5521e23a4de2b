namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Constants;

    /// <summary>
    /// Used for select dropdowns
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    public class FieldOption : IFieldOption
    {
        /// <summary>
        /// The code
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember]
        public string Value { get; set; }
    }
}
