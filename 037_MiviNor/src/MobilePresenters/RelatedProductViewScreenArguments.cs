using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.MobilePresenters
{
    /// <summary>
    /// Counts as an assembly-related screen. ItemsLeafSourceInfo holds an IToolAssembly despite its
    /// name, alongside the tree leaf.
    /// </summary>
    public class RelatedProductViewScreenArguments : IScreenArguments
    {
        public IToolAssembly ItemsLeafSourceInfo { get; set; }
        public TreeItemsLeafSourceInfo TreeItemsLeafSourceInfo { get; set; }

        public RelatedProductViewScreenArguments(IToolAssembly itemsLeafSourceInfo, TreeItemsLeafSourceInfo treeItemsLeafSourceInfo)
        {
            ItemsLeafSourceInfo = itemsLeafSourceInfo;
            TreeItemsLeafSourceInfo = treeItemsLeafSourceInfo;
        }
    }
}
