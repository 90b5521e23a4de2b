/*
 * Turning input: adds axial depth of cut and Rx to the turning base input.
 */
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForTurning : IFeedAndSpeedCalculationInputForTurningBase
    {
        Decimal AxialDepthOfCut { get; set; }
        Decimal Rx { get; set; }
    }
}
