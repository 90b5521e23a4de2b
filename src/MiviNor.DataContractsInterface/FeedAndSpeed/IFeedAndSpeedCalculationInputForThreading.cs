/*
 * Adds nothing to the turning-base input; it names threading input only.
 */
namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForThreading : IFeedAndSpeedCalculationInputForTurningBase
    {
    }
}
