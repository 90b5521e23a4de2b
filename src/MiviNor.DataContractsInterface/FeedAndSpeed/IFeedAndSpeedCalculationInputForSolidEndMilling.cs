/*
 * Adds no members; it only narrows the milling calculation input type.
 */
namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForSolidEndMilling : IFeedAndSpeedCalculationInputForMilling
    {
    }
}
