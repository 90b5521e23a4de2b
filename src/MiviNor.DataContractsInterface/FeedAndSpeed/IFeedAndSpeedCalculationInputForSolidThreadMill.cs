/*
 * Solid thread mill input: the shared calculation input plus cutting diameter and flute count.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForSolidThreadMill : IFeedAndSpeedCalculationInput
    {
        Decimal CuttingDiameter { get; set; }
        Int16 NumOfFlutes { get; set;  }
    }
}
