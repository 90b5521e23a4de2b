using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.PurchasingAccount;

namespace MiviNor.DataContracts.PurchasingAccount
{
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

        /// <summary>
        /// This value is nullable, so null should be read as validity that is not known, which
        /// differs from false.
        /// </summary>
        [DataMember]
        public bool? IsValid { get; set; }

        /// <summary>
        /// Items are interface-typed, so JaldetiaUserInfo must stay registered as a known type above.
        /// </summary>
        [DataMember]
        public List<IJaldetiaUserInfo> JaldetiaUserInfos { get; set; }
    }
}
