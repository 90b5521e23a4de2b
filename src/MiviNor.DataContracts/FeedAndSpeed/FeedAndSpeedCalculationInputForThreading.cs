/*
 * Threading input that adds no members of its own and takes everything, including unit conversion,
 * from the turning base.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.FeedAndSpeed
{
    /// <summary>
    /// Exists as a distinct type so the threading interface and its known-type entry have a
    /// concrete class to bind to.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
    public class FeedAndSpeedCalculationInputForThreading : FeedAndSpeedCalculationInputForTurningBase, IFeedAndSpeedCalculationInputForThreading
    {
    }
}
