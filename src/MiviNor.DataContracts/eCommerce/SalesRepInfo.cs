/*
 * Data contract with phone numbers and email addresses for a sales representative and for the
 * sales office, held as plain strings with no format checks.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class SalesRepInfo : ISalesRepInfo
    {
        #region Data Members
        [DataMember]
        public string SalesRepPhoneNumber { get; set; }
        [DataMember]
        public string SalesRepEmailAddress { get; set; }
        [DataMember]
        public string SalesOfficePhoneNumber { get; set; }
        [DataMember]
        public string SalesOfficeEmailAddress { get; set; }
        #endregion
    }
}
