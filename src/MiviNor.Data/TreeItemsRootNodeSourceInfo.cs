/*
 * The top search page: a node source with a zero child count, no image and no filters, marked as
 * the root page, whose filter editing stays off unless asked for.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class TreeItemsRootNodeSourceInfo : TreeItemsNodeSourceInfo
    {
        public override bool CanEditFilters { get; }

        public override bool IsRootPage => true;

        public TreeItemsRootNodeSourceInfo(Brand brand, long? fromToolItemId = null, long rootNodeId = 0, bool canEditFilters = false,
                string displayName = null , AssemblyToolItemSide itemSide = AssemblyToolItemSide.None) :
            base(rootNodeId, brand, 0, displayName ?? LocalizedResources.Get(LocalizedResources.Tags.SearchTools), null, null,
                fromToolItemId: fromToolItemId, itemSide: itemSide)
        {
            CanEditFilters = canEditFilters;
        }
    }
}
