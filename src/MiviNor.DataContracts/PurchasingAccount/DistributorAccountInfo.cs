/*
 * Extends the inherited purchasing account data with a distributor's email address, customer code
 * and description, all serialized as data members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// Changing this namespace changes the serialized XML names, so peers built against the old
    /// contract would stop matching.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class DistributorAccountInfo : PurchasingAccountInfo, IDistributorAccountInfo
    {
        [DataMember]
        public string DistributorEmailAddress { get; set; }

        [DataMember]
        public string CustomerCode { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
