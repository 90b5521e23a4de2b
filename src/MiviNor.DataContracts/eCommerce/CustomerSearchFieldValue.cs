/*
 * Extends a customer search field with an entered value, either free text or one chosen option,
 * and still carries the field's name and option list.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// FieldOption is registered again so that the interface-typed Option member deserializes.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(FieldOption))]
    public class CustomerSearchFieldValue : CustomerSearchField, ICustomerSearchFieldValue
    {
        #region Data Members
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public IFieldOption Option { get; set; }
        #endregion
    }
}
