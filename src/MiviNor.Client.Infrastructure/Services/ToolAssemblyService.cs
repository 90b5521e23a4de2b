/*
 * Lists the tool assemblies for a job by asking the injected manager, filtered by the library type
 * of the job's current tool assembly.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    public class ToolAssemblyService : IToolAssemblyService
    {
        private readonly Interface.ApiManagers.IToolAssemblyManager _toolAssemblyManager;

        public ToolAssemblyService(Interface.ApiManagers.IToolAssemblyManager toolAssemblyManager)
        {
            _toolAssemblyManager = toolAssemblyManager;
        }

        public IList<IToolAssembly> GetJobsToolAssemblies(IJob job)
        {
            // This throws if job, its CurrentToolAssembly or that assembly's Info is null, since
            // each is dereferenced before the manager runs.
            return _toolAssemblyManager.GetJobsToolAssemblies(job, job.CurrentToolAssembly.Info.TargetLibraryType, null).ToList();
        }
    }
}
