/*
 * Pairs an items source with its tool assembly. The constructor takes the source first, the
 * reverse of the property order. ScreenSwitchManager treats this as an assembly screen.
 */
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.MobilePresenters
{
    public class RelatedTreeScreenArguments : IScreenArguments
    {
        public IToolAssembly ToolAssembly { get; set; }
        public ItemsSourceInfo ItemsSourceInfo { get; set; }

        public RelatedTreeScreenArguments(ItemsSourceInfo itemsSourceInfo, IToolAssembly toolAssembly)
        {
            ItemsSourceInfo = itemsSourceInfo;
            ToolAssembly = toolAssembly;
        }
    }
}
