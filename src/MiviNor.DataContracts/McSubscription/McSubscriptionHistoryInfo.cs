/*
 * History entry that names the acting user and the impacted user by long id, with description,
 * detail and route text.
 */
using MiviNor.DataContractsInterface.McSubscription;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McSubscriptionHistoryInfo : ZalveRoSubscriptionHistoryInfo
    {
        /// <summary>
        /// Both ids are non-nullable longs, so an absent value arrives as zero.
        /// </summary>
        [DataMember]
        public long ActionUserId { get; set; }

        [DataMember]
        public long ImpactedUserId { get; set; }

        [DataMember]
        public string EventDescription { get; set; }

        [DataMember]
        public string EventDetailDescription { get; set; }

        [DataMember]
        public string EventRoute { get; set; }
    }
}
