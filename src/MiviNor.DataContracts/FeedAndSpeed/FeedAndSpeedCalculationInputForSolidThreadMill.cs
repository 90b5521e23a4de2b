/*
 * Solid thread mill input that adds the cutting diameter and flute count. It extends the inherited
 * unit conversion so the diameter is rescaled along with the base values.
 */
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
        /// Returns early when the requested units already match, so neither the base nor this
        /// diameter is touched.
        /// </summary>
        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
                return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // The factor is chosen from this.Units as it stands after the base call returns. A
            // value of Inch multiplies by InToMm, mm multiplies by MmToIn, and any other value
            // leaves CuttingDiameter unchanged.
            if (this.Units == Units.Inch)
                CuttingDiameter *= InToMm;
            else if (this.Units == Units.mm)
                CuttingDiameter *= MmToIn;
        }
    }
}
