using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// MachineEfficiency is nullable, so a machine can be sent without an efficiency value.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationUserNcMachineInfo : IFeedAndSpeedCalculationUserNcMachineInfo
    {
        [DataMember]
        public long UserNcMachineId { get; set; }
        [DataMember]
        public long NcMachPropertyGroupInstanceId { get; set; }
        [DataMember]
        public decimal? MachineEfficiency { get; set; }
    }
}
