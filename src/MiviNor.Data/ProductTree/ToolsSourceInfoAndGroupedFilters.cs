/*
 * Pairs a set of tools source infos with the grouped filters that belong to them, both handed in
 * through the constructor.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;

namespace MiviNor.Data.ProductTree
{
    /// <summary>
    /// Usually as result of a tools source query.
    /// </summary>
    public class ToolsSourceInfoAndGroupedFilters : IToolsSourceInfoAndGroupedFilters
    {
        /// <summary>
        /// Unlike GroupedFilters, the infos can be replaced after construction.
        /// </summary>
        public IEnumerable<IToolsSourceInfo> ToolsSourceInfos
        {
            get; set;
        }

        public IGroupedFilters GroupedFilters { get; private set; }

        public ToolsSourceInfoAndGroupedFilters(
            IEnumerable<IToolsSourceInfo> toolsSourceInfos,
            IGroupedFilters groupedFilters)
        {
            ToolsSourceInfos = toolsSourceInfos;
            GroupedFilters = groupedFilters;
        }
    }
}
