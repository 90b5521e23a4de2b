/*
 * Identifies the tree node to show. ScreenSwitchManager counts this among the assembly screens, so
 * leaving it for certain screens can be cancelled.
 */
using MiviNor.Data;

namespace MiviNor.MobilePresenters
{
    public class TreeScreenArguments : IScreenArguments
    {
        public TreeItemsNodeSourceInfo TreeItemsNodeSourceInfo { get; set; }

        public TreeScreenArguments(TreeItemsNodeSourceInfo treeItemsNodeSourceInfo)
        {
            TreeItemsNodeSourceInfo = treeItemsNodeSourceInfo;
        }
    }
}
