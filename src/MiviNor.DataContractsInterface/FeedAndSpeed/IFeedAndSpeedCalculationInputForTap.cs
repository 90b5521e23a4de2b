/*
 * Tap input: the shared calculation input plus an application type and a cutting diameter.
 */
using MiviNor.Enumerations.Pub;
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForTap : IFeedAndSpeedCalculationInput
    {
        FeedSpeedApplicationType Application { get; set;  }
        Decimal CuttingDiameter { get; set;  }
    }
}
