/*
 * Runs the export-job service's warnings query as a background task. The base Execute stores the
 * returned warnings in ReturnData before handing them to the background-complete handler. No
 * download file info is passed, because nothing is written to a file.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Fetches the warnings a job export would give; they go to the background-complete handler.
    /// </summary>
    public class TaskExportJobWarnings : TaskExportBase<IExportJobWarnings>
    {
        public TaskExportJobWarnings(IApplicationObjectsProvider applicationObjectsProvider,
            Action<IExportJobWarnings> onBackgroundTaskCompleteHandler,
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null,
            IApplicationSettings applicationSettings = null)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, null)
        {
        }

        public Task Run(long jobId, bool gtmModelsRequested, bool lwmModelsRequested)
        {
            // Unlike TaskExportJob, which works out the two model flags from its export options,
            // this call passes the caller's flags through as they are.
            return Execute(() => ToolClient.MiviNorClient.ExportJobServiceClient.GetExportJobWarnings(jobId, gtmModelsRequested, lwmModelsRequested, AppSettings));
        }
    }
}
