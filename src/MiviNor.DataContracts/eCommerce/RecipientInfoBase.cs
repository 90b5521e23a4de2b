/*
 * Minimal recipient contract holding an id, a name, a sales organization and whether this
 * recipient is the default; RecipientInfo builds on it.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class RecipientInfoBase : IRecipientInfoBase
    {
        #region Data Members
        [DataMember]
        public string RecipientId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string SalesOrganization { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        #endregion
    }
}
