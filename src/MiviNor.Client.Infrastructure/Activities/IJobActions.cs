/*
 * Declares job commands: copying, opening, editing, sending, saving, locking and closing jobs,
 * plus showing collaboration errors and industrial solution template jobs.
 */
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using System;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IJobActions
    {
        IJob CopyJob(IJob job);
        /// <summary>
        /// EditJob and OnOpenJob both open on the Information pane unless another JobDetailsPane is
        /// passed.
        /// </summary>
        void EditJob(IJob job, JobDetailsPane tabToOpen = JobDetailsPane.Information);
        /// <summary>
        /// onJobSent is optional and defaults to null.
        /// </summary>
        void SendJob(IJob job, Action onJobSent = null);
        void SaveJob(IJobInfoExtended job);
        void ShowJobManagement();
        void CloseCurrentJob();

        void OnOpenJob(IJob job, JobDetailsPane tabToOpen = JobDetailsPane.Information);

        ICollaborationServiceResult LockJob(IJob job);

        void RefreshJobDetails();

        void ShowWorkgroupResultError(ICollaborationServiceResult opResult, string newVersionRequiredMessage = null);

        void ShowIndustrialSolutionTemplateJob(IJob job);

        bool CheckForIndustrialSolutionTemplateJob(IJob job);
    }
}
