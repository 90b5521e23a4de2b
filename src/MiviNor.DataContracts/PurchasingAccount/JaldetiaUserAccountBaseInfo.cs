/*
 * Serializable summary of a user purchasing account: id, name, default sales organization, a
 * default flag and the account type, serialized as the enum itself.
 */
using MiviNor.Enumerations.Shop;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaUserAccountBaseInfo
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]        
        public string DefaultSalesOrg { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public PurchasingAccountType Type { get; set; }
    }
}
