using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Data
{
    // Temporary job and tool created from a Catalog tool
    public class TempJob : Job, ITempJob
    {
        /// <summary>
        /// JobInfo is built from an empty string, "1", two nulls and the given user.
        /// </summary>
        public TempJob(IUser user, IToolAssemblyManager toolAssemblyManager, IFeatureManager featureManager)
            : base(new JobInfo(string.Empty, "1", null, null, user), toolAssemblyManager, featureManager)
        {
        }
    }
}
