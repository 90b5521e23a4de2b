/*
 * Credit transaction that adds a cost and an organization id to the McTransaction members, which
 * are serialized along with them.
 */
using MiviNor.DataContractsInterface.McSubscription;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McCreditTransaction : McTransaction, ZalveRoCreditTransaction
    {
        [DataMember]
        public decimal Cost { get; set; }
        [DataMember]
        public int OrganizationId { get; set; }
    }
}
