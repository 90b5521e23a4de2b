using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Adds no members of its own. It exists as a distinct type so that threading can be told apart
    /// on the wire.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForThreading : FeedAndSpeedCalculationInputForTurningBase, IFeedAndSpeedCalculationInputForThreading
    {
    }
}
