/*
 * Drilling calculation input extended with a cutting condition and a non-nullable feature depth of
 * hole for indexable drills.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForIndexableDrill :
        DataContractsInterface.FeedAndSpeed.IFeedAndSpeedCalculationInputForDrilling
    {
        CuttingCondition CuttingCondition { get; set; }
        decimal FeatureDepthOfHole { get; set; }
    }
}
