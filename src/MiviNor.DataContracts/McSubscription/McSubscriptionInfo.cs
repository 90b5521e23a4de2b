/*
 * Subscription summary made of a read-only flag and the product subscriptions. List elements
 * deserialize as McProductSubscriptionInfo through the KnownType attribute.
 */
using MiviNor.DataContractsInterface.McSubscription;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [KnownType(typeof(McProductSubscriptionInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public partial class McSubscriptionInfo : ZalveRoSubscriptionInfo
    {
        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public List<ZalveRoProductSubscriptionInfo> McProductInfos { get; set; }
    }
}
