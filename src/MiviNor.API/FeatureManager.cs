/*
 * Wraps a job-service client so callers can read, add, update, delete, link, reorder and copy the
 * features of a job. Each method forwards its arguments to the client along with the application
 * settings captured at construction, and returns the client's result unchanged. Features read back
 * hold this manager, so they can call back into it.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
   public class FeatureManager : IFeatureManager
   {
      public static IFeatureManager CreateFeatureManager(IJobServiceClientWrapper jobClient, IApplicationSettings applicationSettings) { return new FeatureManager(jobClient, applicationSettings); }

      /// <summary>
      /// Private so that instances are created only through CreateFeatureManager, which returns the
      /// interface type.
      /// </summary>
      private FeatureManager(IJobServiceClientWrapper jobClient, IApplicationSettings applicationSettings)
      {
         _jobClient = jobClient;
         _applicationSettings = applicationSettings;
      }

      public IFeatureCollection GetJobsFeatures(IJob job) 
      {
         IEnumerable<IJobFeatureInfoExt> jobFeatureInfos = _jobClient.GetJobsFeatures(job, _applicationSettings);
         // A null result from the client stays null, so FeatureCollection gets null rather than an
         // empty sequence. Otherwise each info becomes a Feature bound to the job and to this
         // manager. Select is deferred, so the Features are built whenever the sequence is
         // enumerated.
         IEnumerable<Feature> features = jobFeatureInfos?.Select(featureInfo => new Feature(featureInfo, job, this));
         return new FeatureCollection(features);
      }

      public long AddFeatureToJob(IJobFeatureInfoExt feature, IJob job)
      {
         return _jobClient.AddFeatureToJob(feature, job, _applicationSettings);
      }

      public bool UpdateJobFeature(IJobFeatureInfoExt feature)
      {
         return _jobClient.UpdateJobFeature(feature, _applicationSettings);
      }

      public bool DeleteJobFeature(IFeature feature, bool isDeleteToolAssemblies)
      {
         return _jobClient.DeleteJobFeature(feature, isDeleteToolAssemblies, _applicationSettings);
      }

      public List<IDeleteOperationResult> DeleteJobFeatures(List<IFeature> featuresToDelete, bool isDeleteToolAssemblies)
      {
         // Only each feature's JobFeatureId is sent. A null list throws from Select before the
         // client is called.
         return _jobClient.DeleteJobFeatures(_applicationSettings, featuresToDelete.Select(x => x.Info.JobFeatureId).ToList(), isDeleteToolAssemblies);
      }

      /// <summary>
      /// Tool assembly ids are sent in the order given. operationIds is passed on as null when
      /// omitted.
      /// </summary>
      public bool LinkToolAssembliesToJobFeature(IList<long> toolAssemblyIdsInOrder, long jobFeatureId, IList<long> operationIds = null)
      {
         return _jobClient.LinkToolAssembliesToJobFeature(toolAssemblyIdsInOrder, jobFeatureId, _applicationSettings, operationIds);
      }

      public bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder)
      {
         return _jobClient.ReorderJobFeatures(jobFeatureIdsInOrder, _applicationSettings);
      }

      public long CopyJobFeature(long jobFeatureId, long jobId)
      {
         return _jobClient.CopyJobFeature(jobFeatureId, jobId, _applicationSettings);
      }

      public List<long> CopyJobFeatures(List<long> featureIds, long jobId)
      {
         return _jobClient.CopyJobFeatures(featureIds, jobId, _applicationSettings);
      }

      private readonly IJobServiceClientWrapper _jobClient;
      private readonly IApplicationSettings _applicationSettings;
   }
}
