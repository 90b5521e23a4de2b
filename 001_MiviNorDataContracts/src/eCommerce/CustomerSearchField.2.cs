namespace MiviNor.DataContracts.eCommerce {
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using DataContractsInterface.eCommerce;
    using DataContractsInterface.PurchasingAccount;
    using Enumerations.Constants;

    /// <summary>
    ///     Customer Search Field
    /// </summary>
    [DataContract(
         Namespace = "MiviNor.DataContracts.eCommerce"
    )]
    [KnownType(typeof(FieldOption))]
    public class CustomerSearchField : ICustomerSearchField {
        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        [DataMember]
        public CustomerSearchFieldName Name { get; set; }

        /// <summary>
        ///     Gets or sets the options.
        /// </summary>
        /// <value>
        ///     The options.
        /// </value>
        [DataMember]
        public IList<IFieldOption> Options { get; set; }

    }
}
