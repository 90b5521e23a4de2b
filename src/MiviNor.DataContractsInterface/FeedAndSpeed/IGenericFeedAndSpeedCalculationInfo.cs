/*
 * Adds a read-only feed speed class, a cutter id and a nullable insert id to the calculation info
 * contract.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IGenericFeedAndSpeedCalculationInfo : IFeedAndSpeedCalculationInfo
    {
        FeedSpeedClass FeedSpeedClass { get; }
        long CutterObjectId { get; }
        long? InsertObjectId { get; }
    }
}
