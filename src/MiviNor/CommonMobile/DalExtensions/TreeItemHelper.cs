/*
 * Builds tree node and leaf source-info objects from an id or a tool item. Fields that are not
 * supplied get nulls, empty strings, an empty tool list, an undefined side or empty filters.
 */
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;

namespace MiviNor.CommonMobile.DalExtensions
{
    public static class TreeItemHelper
    {
        public static TreeItemsNodeSourceInfo TreeItemFromId(long id, Brand brand)
        {
            return new TreeItemsNodeSourceInfo(id, brand, null, null);
        }

        public static TreeItemsLeafSourceInfo LeafItemFromId(long id, Brand brand)
        {
            return new TreeItemsLeafSourceInfo(id, brand, "", "", "",
                new List<IToolItemInfoExtended>(), AssemblyToolItemSide.NotDefined,
                new GroupedFilters());
        }

        public static TreeItemsLeafSourceInfo ToLeafNode(this IToolItem toolItem, Brand brand)
        {
            // The leaf takes the tool item's parent node id, not an id of its own, together with
            // the tool item's name and image name.
            return new TreeItemsLeafSourceInfo(toolItem.Info.ParentNodeId, brand, toolItem.Info.Name, toolItem.Info.ImageName, "", new List<IToolItemInfoExtended>(), AssemblyToolItemSide.NotDefined, new GroupedFilters());
        }
    }
}
