using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Inherits the turning inputs, so any unit conversion defined higher up in the hierarchy also
    /// applies to this class.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForGroovingCutoff : FeedAndSpeedCalculationInputForTurning, IFeedAndSpeedCalculationInputForGroovingCutoff
    {
        [DataMember]
        public CuttingCondition CuttingCondition { get; set; }
        [DataMember]
        public FeedSpeedApplicationType ApplicationType { get; set; }
    }
}
