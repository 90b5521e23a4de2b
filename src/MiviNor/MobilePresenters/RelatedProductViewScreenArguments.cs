using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.MobilePresenters
{
    /// <summary>
    /// Counts as an assembly-related screen. ToolAssembly holds the assembly, alongside the tree
    /// leaf.
    /// </summary>
    public class RelatedProductViewScreenArguments : IScreenArguments
    {
        public IToolAssembly ToolAssembly { get; set; }
        public TreeItemsLeafSourceInfo TreeItemsLeafSourceInfo { get; set; }

        public RelatedProductViewScreenArguments(IToolAssembly toolAssembly, TreeItemsLeafSourceInfo treeItemsLeafSourceInfo)
        {
            ToolAssembly = toolAssembly;
            TreeItemsLeafSourceInfo = treeItemsLeafSourceInfo;
        }
    }
}
