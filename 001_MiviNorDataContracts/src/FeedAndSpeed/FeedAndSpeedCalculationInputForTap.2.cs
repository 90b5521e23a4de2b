using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForTap : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForTap
    {
        [DataMember]
        public FeedSpeedApplicationType Application { get; set; }
        [DataMember]
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// The base conversion runs first. This class then scales only its own CuttingDiameter, and
        /// is skipped when the units are already the target.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units) return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // Inches to millimetres, for example 0.375 inch becomes 9.525 mm.
            if (Units == Units.Imperial)
            {
                CuttingDiameter *= 25.4m;
                return;
            }

            if (Units == Units.Metric)
            {
                // 1/25.4, converting millimetres to inches: 6 mm becomes about 0.2362 inch.
                CuttingDiameter *= 0.0393700787401574803149606299m;
            }
        }
    }
}
