using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForIndexableDrill : FeedAndSpeedCalculationInputForDrilling, IFeedAndSpeedCalculationInputForIndexableDrill
    {
        [DataMember]
        public CuttingCondition CuttingCondition { get; set; }
        [DataMember]
        public decimal FeatureDepthOfHole { get; set; } 
        
        /// <summary>
        /// The drilling base converts its own lengths first. This override then adds the hole
        /// depth, and it skips both conversions when the units already match.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units) return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // Inches to millimetres: a 2 inch hole depth becomes 50.8 mm.
            if (Units == Units.Imperial)
            {
                FeatureDepthOfHole *= 25.4m;
                return;
            }

            if (Units == Units.Metric)
            {
                // 1/25.4, converting millimetres to inches: 50.8 mm becomes 2 inches.
                FeatureDepthOfHole *= 0.0393700787401574803149606299m;
            }
        }
    }
}
