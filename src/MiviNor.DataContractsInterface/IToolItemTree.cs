/*
 * Describes a tool item tree: one machine-side item id, the workpiece-side item ids,
 * parent-to-child id links, and the tool items themselves.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IToolItemTree
    {
        long MachineSideToolItemId { get; set; }
        IEnumerable<long> WorkpieceSideToolItemIds { get; set; }
        IEnumerable<IToolItemIdPair> MachineToWorkpiece { get; set; }
        IEnumerable<IToolItemInfo> ToolItems { get; set; }
    }
}
