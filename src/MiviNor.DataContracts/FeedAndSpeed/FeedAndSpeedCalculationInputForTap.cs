/*
 * Tap input that adds the tapping application and cutting diameter, and extends the inherited unit
 * conversion to rescale that diameter.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Use this contract for Tap calculation
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForTap : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForTap
    {
        /// <summary>
        /// Selects the tapping variant used by the tap calculation.
        /// </summary>
        [DataMember]
        public FeedSpeedApplicationType Application { get; set; }//Tapping Varient

        [DataMember]
        public decimal CuttingDiameter { get; set; }

        /// <summary>
        /// Same order as the other overrides: return early on matching units, convert the inherited
        /// fields through the base, then rescale CuttingDiameter.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
                return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // Uses the Units value left after the base conversion. Example: if Units reads Inch
            // here, a CuttingDiameter of 0.5 becomes 0.5 × InToMm; if it reads mm, the value is
            // multiplied by MmToIn instead.
            if (this.Units == Units.Inch)
                CuttingDiameter *= InToMm;
            else if (this.Units == Units.mm)
                CuttingDiameter *= MmToIn;
        }
    }
}
