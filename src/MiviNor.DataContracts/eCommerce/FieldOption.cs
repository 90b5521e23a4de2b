/*
 * Data contract for one selectable option of a customer search field, pairing a code with a value.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class FieldOption : IFieldOption
    {
        #region Data Members
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Value { get; set; }
        #endregion
    }
}
