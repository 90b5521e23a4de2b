using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.DataContracts.McSubscription
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McSubscriptionHistoryInfo : ZalveRoSubscriptionHistoryInfo
    {
        /// <inheritdoc />
        [DataMember]
        public long ActionUserId { get; set; }

        /// <inheritdoc />
        [DataMember]
        public long ImpactedUserId { get; set; }

        /// <inheritdoc />
        [DataMember]
        public string EventDescription { get; set; }

        /// <inheritdoc />
        [DataMember]
        public string EventDetailDescription { get; set; }

        /// <inheritdoc />
        [DataMember]
        public string EventRoute { get; set; }
    }
}
