/*
 * Job whose extended info can be replaced after construction, so holders of this object see
 * refreshed data.
 */
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
   internal class JobExt : Job
   {
      internal JobExt(IJobInfoExtended jobInfoExtended, IToolAssemblyManager toolAssemblyManager, IFeatureManager featureManager) 
         : base(jobInfoExtended, toolAssemblyManager, featureManager)
      {

      }

      /// <summary>
      /// Only Info is replaced. The toolAssemblyManager and featureManager given at construction
      /// are kept.
      /// </summary>
      internal void UpdateInfo(JobManager jobManager, IJobInfoExtended newJobInfoExtended)
      {
         Info = newJobInfoExtended;
      }
   }
}
