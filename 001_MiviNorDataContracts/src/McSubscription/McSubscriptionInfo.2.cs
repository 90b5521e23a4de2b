using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.DataContracts.McSubscription
{
    /// <summary>
    /// The KnownType attribute is needed because the product list is typed by interface. Without it
    /// the serializer cannot resolve the concrete element type.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    [KnownType(typeof(McProductInfo))]
    public class McSubscriptionInfo : ZalveRoSubscriptionInfo
    {
        [DataMember]
        public long OrganizationProductId { get; set; }
        [DataMember]
        public List<ZalveRoProductInfo> McProductInfos { get; set; }
    }
}
