/*
 * Pairs the tool assembly with replacement item source info. ScreenSwitchManager lists it neither
 * as an assembly screen nor as a destination, so switching to or from it is never cancelled.
 */
using MiviNor.Interface;

namespace MiviNor.MobilePresenters
{
    public class ReplacementTreeViewScreenArguments : IScreenArguments
    {
        public IToolAssembly ToolAssembly { get; set; }
        public IReplacementItemSourceInfo ReplacementItemSourceInfo { get; set; }

        public ReplacementTreeViewScreenArguments(IToolAssembly toolAssembly, IReplacementItemSourceInfo replacementItemSourceInfo)
        {
            ToolAssembly = toolAssembly;
            ReplacementItemSourceInfo = replacementItemSourceInfo;
        }
    }
}
