/*
 * Wraps the job service client for one set of application settings and turns the job records it
 * returns into JobExt objects, each holding this manager's tool assembly and feature managers. A
 * JobManager can only be built through CreateJobManager, which builds the tool assembly, order and
 * feature managers from the clients it is given before any other method runs. Most methods pass
 * straight through to the job service with CurrentSettings and return its result unchanged.
 * GetUsersJobs also sorts the list and puts the caller's current job back in it, and
 * CopyTemplateJobToCurrentUser copies a job on the industry solution service and then fetches the
 * copy by its id.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.API
{
   /// <summary>
   /// Builds jobs for a user and creates the tool assembly, order and feature managers, which all
   /// share one settings object.
   /// </summary>
   public class JobManager : IJobManager
   {
      private readonly IJobServiceClientWrapper _jobClient;
      private readonly IToolAssemblyManager _toolAssemblyManager;
      private readonly IIndustrySolutionServiceClient _industrySolutionServiceClient;
      private readonly IOrderManager _orderManager;
      private readonly IFeatureManager _featureManager;
      /// <summary>
      /// Assigned only in the constructor, and then passed to the service calls and to the three
      /// managers built there.
      /// </summary>
      private IApplicationSettings CurrentSettings { get; set; }
       
      /// <summary>
      /// The constructor is private, so this factory is the only way to get an instance, and it
      /// hands it back as IJobManager.
      /// </summary>
      public static IJobManager CreateJobManager(IJobServiceClientWrapper jobClient, INcMachineServiceClientWrapper machineClient,
         IECommerceServiceClientWrapper eCommerceClient, IToolLibraryServiceClient toolLibraryServiceClient,
         IIndustrySolutionServiceClient industrySolutionServiceClient, IApplicationSettings currentSettings)
      {
         return new JobManager(jobClient, machineClient, eCommerceClient,
            toolLibraryServiceClient, industrySolutionServiceClient, currentSettings);
      }

      private JobManager(IJobServiceClientWrapper jobClient, INcMachineServiceClientWrapper machineClient,
         IECommerceServiceClientWrapper eCommerceClient, IToolLibraryServiceClient toolLibraryServiceClient,
         IIndustrySolutionServiceClient industrySolutionServiceClient, IApplicationSettings currentSettings
         )
      {
         _jobClient = jobClient;
         _industrySolutionServiceClient = industrySolutionServiceClient;

         CurrentSettings = currentSettings;

         // The managers are built here from the clients, not passed in, so every JobExt this class
         // creates works with the same settings and clients.
         _toolAssemblyManager = ToolAssemblyManager.CreateToolAssemblyManager(jobClient, machineClient,
            toolLibraryServiceClient, CurrentSettings);
         _orderManager = OrderManager.CreateOrderManager(eCommerceClient, CurrentSettings);
         _featureManager = FeatureManager.CreateFeatureManager(jobClient, CurrentSettings);
      }

      public IJobsInformationExtended GetUsersJobs(IUser user, IJob currentJob = null)
      {
         // A single call returns both the job records and the folder records; the folders are
         // passed to the result unchanged.
         IJobsInformation jobsInformationInfo = _jobClient.GetJobsByUser(user, CurrentSettings);

         // Each record is wrapped twice, first as a JobInfo for this user with false as the third
         // argument and then as a JobExt that shares this manager's tool assembly and feature
         // managers.
         var jobInfoS = jobsInformationInfo.JobInfos
            .Select(jobInfo => new JobInfo(jobInfo, user, false)).ToList()
            .Select(jobInfoExtended => (IJob)new JobExt(jobInfoExtended, _toolAssemblyManager, _featureManager))
            .ToList();

         if (jobInfoS.Any())
         {
            // Newest first, sorted by DateModified.
            jobInfoS = jobInfoS.OrderByDescending(p => p.Info.DateModified).ToList();
         }

         // When currentJob is null, currentJobId is null and the sorted new list is returned as it
         // is.
         long? currentJobId = currentJob?.Info.Id;
         if (currentJobId != null)
         {
            // SingleOrDefault throws if the service returns the same job id twice.
            var foundJob = jobInfoS.SingleOrDefault(job => job.Info.Id == currentJobId);
            // The caller's existing JobExt is refreshed with the new info and put in the list in
            // place of the new copy, so references outside this call stay valid; any other IJob
            // type is left as it is.
            var jobExt = currentJob as JobExt;
            if (jobExt != null && foundJob != null)
            {
               jobExt.UpdateInfo(this, foundJob.Info);
               // For example, if the current job has id 42 and sorts to index 3, index 3 now holds
               // currentJob itself rather than the new JobExt built above.
               jobInfoS[jobInfoS.IndexOf(foundJob)] = currentJob;
            }
         }

         return new JobsInformationExtended(jobInfoS, jobsInformationInfo.FolderInfos);
      }

      public IJob AddJobToUser(IUser user, IJobInfoExtended jobInfoExtended, bool markJobAsTemp)
      {
         IJobInfo jobInfo = _jobClient.AddJobToUser(jobInfoExtended, markJobAsTemp, CurrentSettings);
         // The record the service returns is wrapped the same way GetUsersJobs wraps each job.
         return GetJobFromJobInfo(user, jobInfo);
      }

      public ICollaborationServiceResult DeleteJobFromUser(IJobInfo jobInfo)
      {
         return _jobClient.DeleteJobFromUser(jobInfo, CurrentSettings);
      }

      public List<ICollaborationServiceResult> DeleteMultipleJobs(List<IJobInfoExtended> jobsListToDelete)
      {
         // Only the job ids are sent, in the order of the list.
         return _jobClient.DeleteMultipleJobsFromUser(jobsListToDelete.Select(jobInfo => jobInfo.Id).ToList(), CurrentSettings);
      }

      public bool RecoverJobForUser(IJobInfo jobInfo)
      {
         return _jobClient.RecoverJobForUser(jobInfo, CurrentSettings);
      }

      public bool PurgeJobFromUser(IJobInfo jobInfo)
      {
         return _jobClient.PurgeJobFromUser(jobInfo, CurrentSettings);
      }

      public bool UpdateJobForUser(IJob job, IJobInfoExtended newJobInfoExtended)
      {
         return _jobClient.UpdateJobForUser(job, newJobInfoExtended, CurrentSettings);
      }

      public int ChangeJobsImage(IJob job, string imagePath)
      {
         // The change goes through the tool assembly manager and is given only the job's Info, not
         // through the job client.
         return _toolAssemblyManager.ChangeJobsImage(job.Info, imagePath);
      }

      public long CopyJobForUser(IJobInfo jobInfo)
      {
         // Unlike the other job calls, the settings come first in the argument list here, and the
         // long the service returns is passed back unchanged.
         return _jobClient.CopyJobForUser(CurrentSettings, jobInfo);
      }

      public List<ISendJobResult> SendJobToOtherUsers(ISendJobRequest request)
      {
         return _jobClient.SendJobToOtherUsers(CurrentSettings, request);
      }

      /// <summary>
      /// Temp and MyTool jobs are built locally, without a service call.
      /// </summary>
      public IJob AddTempJobToUser(IUser user)
      {
         return new TempJob(user, _toolAssemblyManager, _featureManager);
      }

      public IJob AddMyToolJobToUser(IUser user)
      {
         return new MyToolJob(user, _toolAssemblyManager, _featureManager);
      }

      public IJob GetJobById(IUser user, long jobId)
      {
         IJobInfoExtended jobInfo = _jobClient.GetJobInfoForUserById(user, CurrentSettings, jobId);
         // The extended info from the service is wrapped as it is, without the JobInfo step that
         // GetUsersJobs uses.
         return new JobExt(jobInfo, _toolAssemblyManager, _featureManager);
      }

      /// <summary>
      /// The template is copied on the server, then the new job is fetched by its id and marked as
      /// an industry solution template job.
      /// </summary>
      public IJob CopyTemplateJobToCurrentUser(IUser user, long jobId)
      {
         long newJobId = _industrySolutionServiceClient.CopyTemplateJobToCurrentUser(jobId, CurrentSettings);
         IJob newJob = GetJobById(user, newJobId);
         // The flag is set only on the returned object after it is fetched; nothing here sends it
         // to the service.
         newJob.IsIndustrySolutionTemplateJob = true;
         return newJob;
      }

      /// <summary>
      /// Sent without CurrentSettings, unlike the other job service calls.
      /// </summary>
      public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItems, IGroupedFilters groupedFilters, Units filterUnit)
      {
         return _jobClient.CreateAndSendJob(emailAddresses, userMessage, toolAssemblyIds, toolItemIds, toolItems, groupedFilters, filterUnit);
      }
      
      /// <summary>
      /// Builds the JobInfo with false as the third argument, the same as GetUsersJobs, so jobs
      /// added here match jobs that are listed.
      /// </summary>
      private IJob GetJobFromJobInfo(IUser user, IJobInfo jobInfo)
      {
         IJobInfoExtended jobInfoExtended = new JobInfo(jobInfo, user, false);
         return new JobExt(jobInfoExtended, _toolAssemblyManager, _featureManager);
      }

      public bool ExpandCollapseAllFolders(bool isCollapsed)
      {
         // A single call stores the expanded or collapsed state for all folders, and its bool
         // result is passed back unchanged.
         return _jobClient.ExpandCollapseAllFolders(isCollapsed, CurrentSettings);

      }

   }
}
