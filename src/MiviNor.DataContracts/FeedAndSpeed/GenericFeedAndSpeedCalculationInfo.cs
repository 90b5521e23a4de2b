/*
 * Calculation info for generic tools that records the feed-speed class and the cutter and insert
 * ids. It reports feed and speed as available whenever a class is set.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class GenericFeedAndSpeedCalculationInfo : FeedAndSpeedCalculationInfo, IGenericFeedAndSpeedCalculationInfo
    {
        [DataMember]
        public FeedSpeedClass FeedSpeedClass { get; set; }

        [DataMember]
        public long CutterObjectId { get; set; }

        [DataMember]
        public long? InsertObjectId { get; set; }

        /// <summary>
        /// Overrides the base check. Any FeedSpeedClass other than None counts as available,
        /// whatever the other members hold.
        /// </summary>
        public override bool IsFeedSpeedAvailable { get { return FeedSpeedClass != FeedSpeedClass.None; } }
    }
}
