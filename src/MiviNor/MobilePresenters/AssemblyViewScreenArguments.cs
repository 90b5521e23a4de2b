/*
 * Holds the tool assembly as a Task rather than a value. ScreenSwitchManager counts this screen as
 * assembly-related, so leaving it for some screens can be cancelled.
 */
using MiviNor.Interface;
using System.Threading.Tasks;

namespace MiviNor.MobilePresenters
{
    public class AssemblyViewScreenArguments : IScreenArguments
    {
        public Task<IToolAssembly> ToolAssembly { get; set; }

        public AssemblyViewScreenArguments(Task<IToolAssembly> toolAssembly)
        {
            ToolAssembly = toolAssembly;
        }
    }
}
