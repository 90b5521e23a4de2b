/*
 * Indexable drill input built on the drilling input, adding a cutting condition and the feature's
 * hole depth.
 */
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    [DataContract(Namespace = Namespaces.FeedAndSpeedDataContractsNamespace)]
    public partial class FeedAndSpeedCalculationInputForIndexableDrill : FeedAndSpeedCalculationInputForDrilling,
            IFeedAndSpeedCalculationInputForIndexableDrill
    {
        #region Data members
        [DataMember]
        public CuttingCondition CuttingCondition { get; set; }

        [DataMember]
        public decimal FeatureDepthOfHole { get; set; }
        #endregion

        public override void UpdateToInputUnits(Constants.Units unitsToConvertTo)
        {
            if (unitsToConvertTo == Units)
            {
                return;
            }

            // The drilling conversion first covers CuttingSpeed, Feed and CuttingDiameter, and
            // this override then adds FeatureDepthOfHole, for example 2 in to 50.8 mm. The early
            // return above is needed here too: the base returning alone would not stop the depth
            // from being scaled when the units already match.
            base.UpdateToInputUnits(unitsToConvertTo);

            if (Units == Constants.Units.English) // convert to millimeters
            {
                FeatureDepthOfHole *= InToMm;
            }
            else if (Units == Constants.Units.Metric) // convert to inches
            {
                FeatureDepthOfHole *= MmToIn;
            }
        }
    }
}
