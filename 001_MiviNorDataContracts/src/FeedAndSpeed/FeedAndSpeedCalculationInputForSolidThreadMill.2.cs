using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForSolidThreadMill : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForSolidThreadMill
    {
        [DataMember]
        public decimal CuttingDiameter { get; set; }
        [DataMember]
        public short NumOfFlutes { get; set; }

        /// <summary>
        /// The early return when units match keeps a repeated call from scaling CuttingDiameter
        /// again.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units) return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // Inches to millimetres, for example 0.25 inch becomes 6.35 mm.
            if (Units == Units.Imperial)
            {
                CuttingDiameter *= 25.4m;
                return;
            }

            if (Units == Units.Metric)
            {
                // 1/25.4, converting millimetres to inches: 12.7 mm becomes 0.5 inch.
                CuttingDiameter *= 0.0393700787401574803149606299m;
            }
        }
    }
}
