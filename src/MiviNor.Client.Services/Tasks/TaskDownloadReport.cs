/*
 * Generates reports in the background. One Run overload builds a job report for the job whose id
 * is the download info's ObjectId; the other builds a report for a list of tool assembly ids. Both
 * hand a ToolClient call, with the settings and private label, to Execute. The restoring
 * constructor passes a null request and the default private label, then calls SetRestored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Generates a job report (the job is the download info's object) or a report of the given
    /// tool assemblies; the report stream goes to the background-complete handler.
    /// </summary>
    public class TaskDownloadReport : TaskExportBase<Stream>
    {
        /// <summary>
        /// Passed with every report call; a restored task holds the enum's default value.
        /// </summary>
        private readonly ClientAppPrivateLabel _privateLabel;

        /// <summary>
        /// Holds the request given at construction; both Run overloads use the request passed to
        /// them, not this one.
        /// </summary>
        public IJobReportRequest ReportRequest { get; }

        public TaskDownloadReport(IJobReportRequest reportRequest,
            IDownloadFileInfo downloadedFileInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            IApplicationSettings applicationSettings,
            ClientAppPrivateLabel privateLabel,
            Action<Stream> onBackgroundTaskCompleteHandler,
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, downloadedFileInfo)
        {
            ReportRequest = reportRequest;
            _privateLabel = privateLabel;
        }

        /// <summary>
        /// A finished report restored from the saved task records.
        /// </summary>
        public TaskDownloadReport(IDownloadFileInfo downloadedFileInfo, IApplicationObjectsProvider applicationObjectsProvider, IApplicationSettings applicationSettings)
            : this(null, downloadedFileInfo, applicationObjectsProvider, applicationSettings, default(ClientAppPrivateLabel), null)
        {
            SetRestored(downloadedFileInfo);
        }

        public Task Run(IJobReportRequest reportRequest)
        {
            // Read on the calling thread before Execute, so a null DownloadedFileInfo throws to
            // the caller rather than reaching the exception handler.
            var jobId = DownloadedFileInfo.ObjectId;
            return Execute(() => ToolClient.DownloadJobReport(jobId, AppSettings, _privateLabel, reportRequest));
        }

        public Task Run(List<long> toolAssemblyIds, IJobReportRequest reportRequest)
        {
            // Takes no job id, so this overload never reads DownloadedFileInfo.
            return Execute(() => ToolClient.GenerateToolAssembliesReport(AppSettings, _privateLabel, toolAssemblyIds, reportRequest));
        }
    }
}
