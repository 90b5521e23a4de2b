/*
 * Identifies the tree leaf to show. ScreenSwitchManager counts this as an assembly screen when
 * deciding whether leaving may be cancelled.
 */
using MiviNor.Data;

namespace MiviNor.MobilePresenters
{
    public class ProductViewScreenArguments : IScreenArguments
    {
        public TreeItemsLeafSourceInfo TreeItemsLeafSourceInfo { get; set; }

        public ProductViewScreenArguments(TreeItemsLeafSourceInfo treeItemsLeafSourceInfo)
        {
            TreeItemsLeafSourceInfo = treeItemsLeafSourceInfo;
        }
    }
}
