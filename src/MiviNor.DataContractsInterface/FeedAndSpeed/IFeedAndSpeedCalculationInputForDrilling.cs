/*
 * Drilling input: the shared calculation input plus cutting diameter and flute count.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForDrilling : IFeedAndSpeedCalculationInput
    {
        Decimal CuttingDiameter { get; set; }
        Int16 NumOfFlutes { get; set; }
    }
}
