using MiviNor.DataContractsInterface.PurchasingAccount;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.PurchasingAccount
{
    /// <summary>
    /// This is the known type behind JaldetiaCustomerAccountInfo's user list. Renaming it or its
    /// contract namespace breaks that mapping.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.PurchasingAccount")]
    public class JaldetiaUserInfo : IJaldetiaUserInfo
    {
        [DataMember]
        public int JaldetiaUserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
    }
}
