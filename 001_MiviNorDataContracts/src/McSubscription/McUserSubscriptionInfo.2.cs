using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using MiviNor.DataContracts.User;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// Both interface-typed members need their concrete types listed here. Without them,
    /// serializing a UserInfo or McSubscriptionInfo fails at runtime.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    [KnownType(typeof(McSubscriptionInfo))]
    [KnownType(typeof(UserInfo))]
    public class McUserSubscriptionInfo : ZalveRoUserSubscriptionInfo
    {
        [DataMember]
        public IUserInfo UserInfo { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public ZalveRoSubscriptionInfo SubscriptionInfo { get; set; }
    }
}
