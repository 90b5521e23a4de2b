/*
 * Ranking input built on another items source. It exposes the wrapped IItemsSourceInfo, the
 * candidate tools with their grouped filters, the feature property groups, and the machine
 * context: machine, component and efficiency.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface.ApplicationData
{
    /// <summary>
    /// Interface that represents the source information of tools.
    /// </summary>
    public interface IRankingPropertiesSourceInfo : IItemsSourceInfo
    {
        IItemsSourceInfo SourceInfo { get; }
        IToolsSourceInfoAndGroupedFilters AllToolSourceInfo { get; }
        IList<IMachiningFeaturePropertyGroupOfProperties> Groups { get; set; }
        /// <summary>
        /// Kept separate from the inherited MandatoryFiltersToSupportRanking list, and both hold
        /// PropId values.
        /// </summary>
        IList<Enumerations.Constants.PropId> MandatoryFilters { get; set; }
        long MachineId { get; set; }
        long MachineComponentId { get; set; }
        decimal MachineEfficiency { get; set; }
    }
}
