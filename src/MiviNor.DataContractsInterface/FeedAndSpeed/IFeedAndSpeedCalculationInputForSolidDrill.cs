/*
 * Solid drill input: the drilling input plus its own Coolant value.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForSolidDrill : IFeedAndSpeedCalculationInputForDrilling
    {
        Coolant Coolant { get; set; }
    }
}
