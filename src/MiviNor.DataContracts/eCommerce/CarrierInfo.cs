/*
 * Data contract describing a shipping carrier by id, name and account number, with a flag marking
 * the default carrier; the order and request contracts embed it.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class CarrierInfo : ICarrierInfo
    {
        #region Data Members
        [DataMember]
        public string CarrierId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string AccountNo { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        #endregion
    }
}
