/*
 * Provides entry points for export work. Each method builds a task object from the caller's file
 * info, settings and handlers, together with the shared ApplicationObjectsProvider.Instance, and
 * then calls its Run method. The two export methods return that task as TaskBase so the caller can
 * keep a reference to it. The warnings method returns nothing, so its outcome reaches the caller
 * only through the callbacks passed in.
 */
#region Using Directives

using MiviNor.Client.Services.Proxy;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface;
using MiviNor.Interface.Export;
using MiviNor.Common.Core;
using System;

#endregion // Using Directives

namespace MiviNor.Client.Infrastructure.Services
{
    public sealed class ExportJobService : IExportJobService
    {
        #region Methods

        /// <summary>
        /// Results come back through onBackgroundTaskCompleteHander, completion through
        /// completedHandler and errors through exceptionHandler; these are handed to the task
        /// unchanged.
        /// </summary>
        public Client.Services.Tasks.TaskBase ExportJob(IDownloadFileInfo downloadedFileInfo,
                                                       ServicesInterface.Settings.IApplicationSettings applicationSettings,
                                                       Action<IExportedJobData> onBackgroundTaskCompleteHander,
                                                       IExportOptions exportOptions,
                                                       Action completedHandler,
                                                       Action<Exception> exceptionHandler)
        {
            Client.Services.Tasks.TaskExportJob taskExportJob = new Client.Services.Tasks.TaskExportJob(
                downloadedFileInfo,
                ApplicationObjectsProvider.Instance, 
                onBackgroundTaskCompleteHander, 
                completedHandler,
                exceptionHandler, applicationSettings);
            // The same downloadedFileInfo supplies both the task's constructor argument and the
            // ObjectId and FilePath given to Run, so those values must already be set before this
            // call.
            taskExportJob.Run(downloadedFileInfo.ObjectId, exportOptions, downloadedFileInfo.FilePath);

            return taskExportJob;
        }

        /// <summary>
        /// Follows the same pattern as ExportJob, but the task is a TaskExportToolAssembly built
        /// from the multiple-files info.
        /// </summary>
        public Client.Services.Tasks.TaskBase ExportToolAssemblies(IDownloadFileInfo downloadMultipleFilesInfo,
                                                       ServicesInterface.Settings.IApplicationSettings applicationSettings,
                                                       Action<IExportedJobData> onBackgroundTaskCompleteHandler,
                                                       IExportOptions exportOptions,
                                                       Action completedHandler,
                                                       Action<Exception> exceptionHandler)
        {
            Client.Services.Tasks.TaskExportToolAssembly taskExportToolAssembly =
                new Client.Services.Tasks.TaskExportToolAssembly(
                downloadMultipleFilesInfo,
                ApplicationObjectsProvider.Instance,
                onBackgroundTaskCompleteHandler,
                completedHandler,
                exceptionHandler, applicationSettings);

            // Unlike ExportJob, Run takes only the export options here. Any file details come from
            // the info object passed to the constructor.
            taskExportToolAssembly.Run(exportOptions);
            return taskExportToolAssembly;
        }

        /// <summary>
        /// The warnings are delivered to onCompletedCallback as an IExportJobWarnings.
        /// </summary>
        public void GetExportJobWarnings(IToolSelectionClient toolSelectionClient,
                                         ServicesInterface.Settings.IApplicationSettings applicationSettings,
                                         long jobId,
                                         bool gtmModelsRequested,
                                         bool lwmModelsRequested,
                                         Action<IExportJobWarnings> onCompletedCallback,
                                         Action completedHandler,
                                         Action<Exception> exceptionHandler)
        {
            Client.Services.Tasks.TaskExportJobWarnings taskExportJobWarnings = new Client.Services.Tasks.TaskExportJobWarnings(
                ApplicationObjectsProvider.Instance,
                onCompletedCallback,
                completedHandler,
                exceptionHandler,
                applicationSettings);
            // The two flags are passed to Run along with jobId and say which model kinds the
            // warnings are requested for.
            taskExportJobWarnings.Run(jobId, gtmModelsRequested, lwmModelsRequested);
        }
        #endregion // Methods
    }
}
