/*
 * Links a user, a company name and a subscription. The two KnownType attributes let the
 * interface-typed members carry UserInfo and McSubscriptionInfo.
 */
using MiviNor.DataContracts.User;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.DataContractsInterface.User;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [KnownType(typeof(McSubscriptionInfo))]
    [KnownType(typeof(UserInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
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
