/*
 * Pairs a settable sequence of tool source infos with read-only grouped filters.
 */
using System.Collections.Generic;

namespace MiviNor.Interface.ProductTree
{
    public interface IToolsSourceInfoAndGroupedFilters
    {
        IEnumerable<IToolsSourceInfo> ToolsSourceInfos { get; set; }
        IGroupedFilters GroupedFilters { get; }
    }
}
