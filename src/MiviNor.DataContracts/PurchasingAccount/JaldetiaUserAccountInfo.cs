/*
 * A user's purchasing account. It adds a nullable validity flag, an internal flag and a default
 * sales organization to the inherited account members.
 */
using MiviNor.DataContractsInterface.PurchasingAccount;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaUserAccountInfo : PurchasingAccountInfo, IJaldetiaUserAccountInfo
    {
        [DataMember]
        public bool? IsValid { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public string DefaultSalesOrg { get; set; }
    }
}
