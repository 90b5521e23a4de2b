/*
 * Identifies the user's NC machine and its property group for a feed-and-speed calculation, with
 * an optional machine efficiency.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;


namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationUserNcMachineInfo : IFeedAndSpeedCalculationUserNcMachineInfo
    {
        [DataMember]
        public long UserNcMachineId { get; set; }

        [DataMember]
        public long NcMachPropertyGroupInstanceId { get; set; }

        /// <summary>
        /// Nullable, so leaving the efficiency out is distinguishable from sending 0.
        /// </summary>
        [DataMember]
        public decimal? MachineEfficiency { get; set; }
    }
}
