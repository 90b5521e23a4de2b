using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public abstract class FeedAndSpeedCalculationInputForTurningBase : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForTurningBase
    {
        [DataMember]
        public decimal FeatureDiameter { get; set; }
        
        /// <summary>
        /// Returns immediately when the units already match, so that a repeated call does not
        /// convert the value twice.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units) return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // Inches to millimetres: a 0.5 inch diameter becomes 12.7 mm.
            if (Units == Units.Imperial)
            {
                FeatureDiameter *= 25.4m;
                return;
            }

            if (Units == Units.Metric)
            {
                // This factor is 1/25.4, converting millimetres to inches: 25.4 mm becomes 1 inch.
                FeatureDiameter *= 0.0393700787401574803149606299m;
            }
        }
    }
}
