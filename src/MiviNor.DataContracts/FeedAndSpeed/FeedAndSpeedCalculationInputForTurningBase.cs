/*
 * Abstract base for turning-family inputs that adds the feature diameter and includes it in unit
 * conversion, so subclasses such as threading inherit the rescaling.
 */
using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public abstract class FeedAndSpeedCalculationInputForTurningBase : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForTurningBase
    {
        /// <summary>
        /// Optional. When unset it stays 0, and scaling leaves 0 unchanged.
        /// </summary>
        [DataMember]
        public decimal FeatureDiameter { get; set; }
        //Optional -- For Turning this only

        public override void UpdateToInputUnits(Units unitsToConvertTo)
        {
            // A matching unit skips both the base conversion and the diameter scaling.
            if (unitsToConvertTo == Units)
                return;

            base.UpdateToInputUnits(unitsToConvertTo);

            // The multiplier is picked from this.Units as read after base.UpdateToInputUnits;
            // Units values other than Inch and mm leave FeatureDiameter as is.
            if (this.Units == Units.Inch)
                FeatureDiameter *= InToMm;
            else if (this.Units == Units.mm)
                FeatureDiameter *= MmToIn;
        }
    }
}
