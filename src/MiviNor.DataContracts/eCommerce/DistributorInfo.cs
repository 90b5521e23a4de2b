/*
 * Data contract holding one distributor's email address; RequestedQuoteInfo lists these as part of
 * a requested quote.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class DistributorInfo : IDistributorInfo
    {
        #region Data Members
        [DataMember] 
        public string EmailAddress { get; set; }

        #endregion

    }
}
