/*
 * Starts report downloads by building a TaskDownloadReport whose stream callback writes the
 * downloaded content to the given file path, then running it. The two overloads differ in what the
 * task is run with and whether it is handed back.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core.Serialization;
using MiviNor.Enumerations.User;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    /// <summary>
    ///     Provides methods for downloading reports.
    /// </summary>
    public class ReportDownloadService : IReportDownloadService
    {
        /// <summary>
        /// Passes the caller's download file info and runs the task with the request alone; the
        /// task is returned so the caller can keep hold of it.
        /// </summary>
        public TaskBase Download(IApplicationSettings applicationSettings, ClientAppPrivateLabel privateLabel,
            IJobReportRequest reportRequest, IDownloadFileInfo downloadedFileInfo, string filePath,
            Action uiCompletedHandler, Action<Exception> exceptionHandler)
        {
            var task = new TaskDownloadReport(reportRequest, downloadedFileInfo, ApplicationObjectsProvider.Instance,
                applicationSettings, privateLabel, stream => FileUtil.WriteStreamToFile(stream, filePath), uiCompletedHandler,
                exceptionHandler);
            task.Run(reportRequest);
            return task;
        }

        /// <summary>
        /// Gives the task no download file info and runs it with the tool assembly ids plus the
        /// request; the task is not returned, so completion and errors reach the caller only
        /// through the handlers.
        /// </summary>
        public void Download(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings,
            ClientAppPrivateLabel privateLabel,
            List<long> toolAssemblyIds, IJobReportRequest reportRequest, string filePath, Action completedHandler,
            Action<Exception> exceptionHandler)
        {
            var task = new TaskDownloadReport(reportRequest, null, ApplicationObjectsProvider.Instance,
                applicationSettings, privateLabel, stream => FileUtil.WriteStreamToFile(stream, filePath), completedHandler,
                exceptionHandler);
            task.Run(toolAssemblyIds, reportRequest);
        }
    }
}
