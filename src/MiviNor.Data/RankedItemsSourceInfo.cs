/*
 * Ranking source extended with ranking property values, machine parameters, and the machine id,
 * component id and efficiency; it reuses its base for all item data and only adds machine context.
 */
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Collections.Generic;

using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class RankedItemsSourceInfo : RankingPropertiesSourceInfo, IRankedItemsSourceInfo
    {
        public Dictionary<string, string> RankingPropertiesValues { get; private set; }
        public Dictionary<string, string> MachineParameters { get; private set; }

        /// <summary>
        /// The base constructor copies the node data from itemsSourceInfo first; the machine values
        /// then go into settable properties declared on RankingPropertiesSourceInfo, which that
        /// constructor leaves at 0.
        /// </summary>
        public RankedItemsSourceInfo(IItemsSourceInfo itemsSourceInfo,
                                     IToolsSourceInfoAndGroupedFilters allToolSourceInfo,
                                     Dictionary<string,string> rankingProperties,
                                     Dictionary<string,string> machineParameters,
                                     long machineId, 
                                     long machineComponentId,
                                     decimal machineEfficiency)
            : base(itemsSourceInfo, allToolSourceInfo)
        {
            this.RankingPropertiesValues = rankingProperties;
            this.MachineParameters = machineParameters;
            this.MachineId = machineId;
            this.MachineComponentId = machineComponentId;
            this.MachineEfficiency = machineEfficiency;
        }

        #region Overrides
        /// <summary>
        /// Overrides the base label, so this page reads as ToolItemsByRank rather than
        /// RankingProperties.
        /// </summary>
        public override string ToString()
        {
            return Common.ClientLocalizableResources.Resource.ToolItemsByRank;
        }
        #endregion Overrides
    }
}
