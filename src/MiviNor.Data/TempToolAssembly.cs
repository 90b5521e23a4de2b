using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Data
{
    /// <summary>
    /// Offline tool created by Tool Catalog.
    /// </summary>
    public class TempToolAssembly : ToolAssembly, ITempToolAssembly
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TempToolAssembly" /> class.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="toolItemManager">The tool item manager.</param>
        public TempToolAssembly(IJob job, IToolItemManager toolItemManager)
            : base(new ToolAssemblyInfoExtended(job), toolItemManager)
        {
        }
    }
}
