using MiviNor.DataContractsInterface.PurchasingAccount;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// JaldetiaUserInfos is typed by interface, and JaldetiaUserInfo is the only type declared as known
    /// here. Any other IJaldetiaUserInfo implementation fails to serialize.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    [KnownType(typeof(JaldetiaUserInfo))]
    public class JaldetiaCustomerAccountInfo : PurchasingAccountInfo, IJaldetiaCustomerAccountInfo
    {
        [DataMember]
        public string ShipTo { get; set; }

        [DataMember]
        public string SoldTo { get; set; }

        [DataMember]
        public string SalesOrg { get; set; }

        [DataMember]
        public string ShipToName { get; set; }

        [DataMember]
        public string SoldToName { get; set; }

        [DataMember]
        public bool? IsValid { get; set; }

        [DataMember]
        public List<IJaldetiaUserInfo> JaldetiaUserInfos { get; set; }
    }
}
