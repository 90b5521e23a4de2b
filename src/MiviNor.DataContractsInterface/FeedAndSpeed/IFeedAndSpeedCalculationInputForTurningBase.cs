/*
 * Shared turning input: the calculation input plus a feature diameter.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForTurningBase : IFeedAndSpeedCalculationInput
    {
        Decimal FeatureDiameter { get; set; }
    }
}
