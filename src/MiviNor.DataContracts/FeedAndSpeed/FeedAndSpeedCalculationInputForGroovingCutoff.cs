/*
 * Grooving and cut-off input that inherits all turning data and adds the cutting condition and
 * application type that the grooving interface asks for.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForGroovingCutoff : FeedAndSpeedCalculationInputForTurning, IFeedAndSpeedCalculationInputForGroovingCutoff
    {
        /// <summary>
        /// Added here rather than in the turning base, so other turning inputs do not carry it.
        /// </summary>
        [DataMember]
        public CuttingCondition CuttingCondition { get; set; }

        [DataMember]
        public FeedSpeedApplicationType ApplicationType { get; set; }

    }
}
