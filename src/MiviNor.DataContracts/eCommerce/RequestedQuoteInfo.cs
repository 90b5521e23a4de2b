/*
 * Data contract for a requested quote: a message plus the distributors involved, each given by an
 * email address.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    /// <summary>
    /// DistributorInfo is registered so the interface-typed entries of DistributorInfos can
    /// deserialize.
    /// </summary>
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    [KnownType(typeof(DistributorInfo))]
    public class RequestedQuoteInfo : IRequestedQuoteInfo
    {
        #region Data Members
        [DataMember]
        public IEnumerable<IDistributorInfo> DistributorInfos { get; set; }
        [DataMember]
        public string Message { get; set; }

        #endregion

    }
}
