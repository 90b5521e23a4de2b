/*
 * Default feed-and-speed settings: separate machining styles for cutting speed and feed per tooth,
 * a grooving/cutoff category, a dry-machining flag, mill operation type, optional hole depth and
 * raw property values.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedDefaults
    {
        MachiningStyle DefaultCuttingSpeedMachiningStyle { get; set; }
        MachiningStyle DefaultFeedPerToothMachiningStyle { get; set; }
        GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory { get; set; }
        bool IsDryMachiningAvailable { get; set; }
        List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        MillOperationType MillOperationType { get; set; }
        decimal? DepthOfHole { get; set; }
        /// <summary>
        /// Get-only, so callers can't assign it through this interface, unlike the settable members
        /// above.
        /// </summary>
        bool IsMillOperationTypeNotSupported { get; }
        decimal WorkpieceDiameter { get; }
    }
}
