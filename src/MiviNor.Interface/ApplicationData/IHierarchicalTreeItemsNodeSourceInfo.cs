/*
 * Adds a logical level and a list of logical child ids to a tree node.
 */
using System.Collections.Generic;

namespace MiviNor.Interface.ApplicationData
{
    public interface IHierarchicalTreeItemsNodeSourceInfo : ITreeItemsNodeSourceInfo
    {
        long LogicalLevel { get; }
        List<long> LogicalChildren { get; }
    }
}
