using System.Collections.Generic;
using System.Linq;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Data
{
    /// <summary>
    /// A machining feature of a job; its assemblies are the job's assemblies linked to it.
    /// </summary>
    public class Feature : IFeature
    {
        private readonly IFeatureManager _featureManager;

        public Feature(IJobFeatureInfoExt info, IJob job, IFeatureManager featureManager)
        {
            Info = info;
            Job = job;
            _featureManager = featureManager;
        }

        public IJobFeatureInfoExt Info { get; private set; }

        public IJob Job { get; private set; }

        /// <summary>
        /// In the order the feature lists them; linked assemblies the job no longer has are left out.
        /// </summary>
        public IAssemblyCollection AssemblyCollection =>
            new AssemblyCollection(Info.ToolAssemblyInfos
                .Select(linked => Job.JobAssemblies.FirstOrDefault(assembly => assembly.Info.Id == linked.Id))
                .Where(assembly => assembly != null));

        public int Index { get; set; }

        public bool LinkToolAssemblies(IList<long> toolAssemblyIdCollection, IList<long> operationIds = null)
        {
            return _featureManager.LinkToolAssembliesToJobFeature(toolAssemblyIdCollection, Info.JobFeatureId, operationIds);
        }
    }
}
