/*
 * Drilling input that adds cutting diameter and flute count to the base input, and extends unit
 * conversion to the diameter.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInputForDrilling : FeedAndSpeedCalculationInput, IFeedAndSpeedCalculationInputForDrilling
    {
        #region Data members
        [DataMember]
        public decimal CuttingDiameter { get; set; }

        [DataMember]
        public short NumOfFlutes { get; set; }
        #endregion

        public override void UpdateToInputUnits(Constants.Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
            {
                return;
            }

            // The base call scales CuttingSpeed and Feed and does not change Units. The test below
            // therefore still sees the source system and scales CuttingDiameter the same way, for
            // example 0.5 in to 12.7 mm.
            base.UpdateToInputUnits(unitsToConvertTo);

            if (Units == Constants.Units.English) // convert to millimeters
            {
                CuttingDiameter *= InToMm;
            }
            else if (Units == Constants.Units.Metric) // convert to inches
            {
                CuttingDiameter *= MmToIn;
            }
        }
    }
}
