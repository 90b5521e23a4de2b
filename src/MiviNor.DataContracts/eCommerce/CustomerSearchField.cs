/*
 * Data contract naming a customer search field by enum value and listing the options that can be
 * chosen for it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// FieldOption is registered as a known type because Options holds interface-typed entries,
    /// which the serializer can only rebuild as a listed concrete class.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(FieldOption))]
    public class CustomerSearchField : ICustomerSearchField
    {
        #region Data Members
        [DataMember]
        public CustomerSearchFieldName Name { get; set; }
        [DataMember]
        public IList<IFieldOption> Options { get; set; }
        #endregion
    }
}
