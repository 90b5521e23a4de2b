namespace MiviNor.DataContracts.eCommerce
{
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;

    /// <summary>
    ///     Customer Search Field and value pair.
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(FieldOption))]
    public class CustomerSearchFieldValue : CustomerSearchField, ICustomerSearchFieldValue
    {
        /// <summary>
        ///     Gets or sets the text.
        /// </summary>
        /// <value>
        ///     The text.
        /// </value>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        ///     Gets or sets the option.
        /// </summary>
        /// <value>
        ///     The option.
        /// </value>
        [DataMember]
        public IFieldOption Option { get; set; }
    }
}
