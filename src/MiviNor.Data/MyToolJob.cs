using System;
using System.Linq;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;


namespace MiviNor.Data
{
    // Used to hold a tool that the user selects from My Tools
    public class MyToolJob : Job
    {
        private IAssemblyCollection _assemblies;

        // My Tools
        public MyToolJob(IUser user, IToolAssemblyManager toolAssemblyManager, IFeatureManager featureManager)
            : base(new JobInfo(String.Empty, "1", null, null, user), toolAssemblyManager, featureManager)
        {
        }

        /// <summary>
        /// Gets a collection of Tool Assembly
        /// </summary>
        public override IAssemblyCollection JobAssemblies
        {
            get
            {
                // Built on first read and then cached. It keeps CurrentToolAssembly as it was at
                // that moment, including null, and later changes are not reflected.
                return _assemblies ?? (_assemblies = new AssemblyCollection { CurrentToolAssembly });
            }
        }
    }
}
