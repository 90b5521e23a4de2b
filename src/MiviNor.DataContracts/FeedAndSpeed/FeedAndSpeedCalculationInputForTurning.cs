/*
 * Turning input that adds axial depth of cut and an Rx value to the shared turning base, and
 * converts the depth of cut when units change.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInputForTurning : FeedAndSpeedCalculationInputForTurningBase, IFeedAndSpeedCalculationInputForTurning
    {
        #region Data members
        [DataMember]
        public decimal AxialDepthOfCut { get; set; }

        [DataMember]
        public decimal Rx { get; set; }
        #endregion
        public override void UpdateToInputUnits(Constants.Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
            {
                return;
            }

            // The turning base converts the inherited fields first. This branch then scales
            // AxialDepthOfCut by the factor chosen from Units, for example 0.1 in to 2.54 mm when
            // Units is English.
            base.UpdateToInputUnits(unitsToConvertTo);

            if (Units == Constants.Units.English) // convert to millimeters
            {
                AxialDepthOfCut *= InToMm;
            }
            else if (Units == Constants.Units.Metric) // convert to inches
            {
                AxialDepthOfCut *= MmToIn;
            }
        }
    }
}
