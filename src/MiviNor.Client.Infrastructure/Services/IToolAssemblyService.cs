/*
 * Contract that returns the tool assemblies belonging to a given job.
 */
using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IToolAssemblyService
    {
        IList<IToolAssembly> GetJobsToolAssemblies(IJob job);
    }
}
