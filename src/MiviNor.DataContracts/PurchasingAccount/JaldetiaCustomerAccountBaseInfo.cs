/*
 * Serializable summary of a customer purchasing account: id, name, sold-to, sales organization and
 * ship-to codes, a default flag and the account type. Unlike PurchasingAccountInfo, the type is
 * serialized directly as the enum rather than as a short.
 */
using MiviNor.Enumerations.Shop;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaCustomerAccountBaseInfo
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string SoldTo { get; set; }
        [DataMember]        
        public string SalesOrg { get; set; }
        [DataMember]       
        public string ShipTo { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public PurchasingAccountType Type { get; set; }
    }
}
