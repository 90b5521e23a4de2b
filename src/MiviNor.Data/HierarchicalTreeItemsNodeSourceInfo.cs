/*
 * A tree node that adds a logical level and a list of logical child ids to the base node data; the
 * constructor hands every other argument to the base constructor unchanged, then stores the two
 * extra values, which stay read-only afterwards.
 */
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary>
    /// Tree node of a custom layout category, which also carries its place in the logical hierarchy.
    /// </summary>
    public class HierarchicalTreeItemsNodeSourceInfo : TreeItemsNodeSourceInfo, IHierarchicalTreeItemsNodeSourceInfo
    {
        public long LogicalLevel { get; }
        public List<long> LogicalChildren { get; }

        public HierarchicalTreeItemsNodeSourceInfo(long logicalLevel, List<long> logicalChildren, long nodeId, Brand brand, long nodeChildrenCount,
            string name, string imageName, IGroupedFilters filterList, long? fromToolItemId = null, short? fromToolItemPort = null,
            string nameEnglish = null, string secondaryName = null)
            : base(nodeId, brand, nodeChildrenCount, name, imageName, filterList, fromToolItemId, fromToolItemPort, nameEnglish, secondaryName)
        {
            LogicalLevel = logicalLevel;
            // The caller's list is stored as is, not copied, so later changes to it show here;
            // null is accepted.
            LogicalChildren = logicalChildren;
        }
    }
}
