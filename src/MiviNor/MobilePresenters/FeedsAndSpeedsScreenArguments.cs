/*
 * Passes the tool assembly directly as a value, unlike the Task held by
 * AssemblyViewScreenArguments.
 */
using MiviNor.Interface;

namespace MiviNor.MobilePresenters
{
    public class FeedsAndSpeedsScreenArguments : IScreenArguments
    {
        public IToolAssembly ToolAssembly { get; set; }

        public FeedsAndSpeedsScreenArguments(IToolAssembly toolAssembly)
        {
            ToolAssembly = toolAssembly;
        }
    }
}
