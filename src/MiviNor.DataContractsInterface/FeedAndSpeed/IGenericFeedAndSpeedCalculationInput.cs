/*
 * Generic calculation input, layered on the settable shared input with members that are all
 * read-only. Material subgroup, cut type, hardness, application and thread type are each a
 * nullable Int16 id. Alongside them come tool and item ids, flute count, diameters, depths of cut
 * and thread data.
 */
using MiviNor.Enumerations.Pub;
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IGenericFeedAndSpeedCalculationInput : IFeedAndSpeedCalculationInput
    {
        FeedSpeedClass FeedSpeedClass { get; }
        long CutterObjectId { get; }
        long? InsertObjectId { get; }
        Int16? MaterialSubGroupId { get; }
        Int16? CutTypeId { get; }
        Int16? HardnessId { get; }
        Int16? NumberOfFlutes { get; }
        Decimal CuttingDiameter { get; }
        Decimal AxialDepthOfCut { get; }
        Decimal RadialDepthOfCut { get; }
        Int16? ApplicationId { get; }
        Decimal? WorkpieceDiameter { get; }
        Int16? ThreadTypeId { get; }
        Decimal? ThreadPitch { get; }
        Decimal? ThreadDiameter { get; }
        long FeedSpeedToolItemId { get; }
    }
}
