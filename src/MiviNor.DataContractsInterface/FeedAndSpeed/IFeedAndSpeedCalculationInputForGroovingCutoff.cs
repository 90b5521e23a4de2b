/*
 * Grooving and cut-off input: the full turning input plus a cutting condition and an application
 * type.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForGroovingCutoff : IFeedAndSpeedCalculationInputForTurning
    {
        CuttingCondition CuttingCondition { get; set; }
        FeedSpeedApplicationType ApplicationType { get; set; }
    }
}
