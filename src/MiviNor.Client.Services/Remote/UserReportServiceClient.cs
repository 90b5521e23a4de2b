/*
 * Wraps the report and task calls of the report service for the current user. GenerateJobReport
 * returns the finished report stream in one call. QueueJobReport sends the same job-report
 * parameters but gets back a task record. GetUserTasks lists the task records and UpdateTask
 * changes one by id. GetTaskResult downloads a task's output together with a file name. Every call
 * goes through the inherited WebAccessor with the inherited ServiceName, and the parameters travel
 * as a query string built by QueryStringBuilder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Common.Core.Serialization;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// The current user's reports on "/Report.svc": generated at once, or queued as server tasks
    /// that are polled, updated and finally fetched.
    /// </summary>
    public class UserReportServiceClient : ReportServiceClient, IUserReportServiceClient
    {
        public UserReportServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient)
        {
        }

        /// <summary>
        /// Only reorders the arguments and passes them to the four-argument overload, with the job
        /// id after the private label.
        /// </summary>
        public Stream GenerateJobReport(long jobId, IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, IJobReportRequest request)
        {
            return GenerateJobReport(currentSettings, privateLabel, jobId, request);
        }

        /// <summary>
        /// Same query as the job report, but the server queues the report and answers with the task.
        /// </summary>
        public ITaskInformation QueueJobReport(long jobId, IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, IJobReportRequest request)
        {
            // The query carries the file format and the two table choices from the request. It
            // also carries the culture from the current language and the client's time zone, so
            // the server can localise the queued report.
            var queryStringBuilder = new QueryStringBuilder(currentSettings.CurrentQueryContext)
                .AddClientAppPrivateLabel(privateLabel)
                .AddJobId(jobId)
                .AddJobReportFileFormat(request.FileFormat)
                .AddJobReportToolItemTable(request.ToolItemTable)
                .AddJobReportPerformanceTable(request.PerformanceTable)
                .AddClientCultureName(currentSettings.CurrentLanguage)
                .AddClientTimeZoneInfo();

            // The reply is deserialised into the concrete TaskInformation and handed back through
            // the ITaskInformation interface.
            return WebAccessor.Get<TaskInformation>(ServiceName, "QueueJobReport", queryStringBuilder.ToString());
        }

        public List<ITaskInformation> GetUserTasks()
        {
            // Sends no query string; the enumerable is copied into a List so the caller gets a
            // materialised result.
            return WebAccessor.GetEnumerable<ITaskInformation>(ServiceName, "GetUserTasks").ToList();
        }

        /// <summary>
        /// Both flags are always sent, so one call can cancel, dismiss, do both or do neither for
        /// the given task.
        /// </summary>
        public ITaskInformation UpdateTask(IApplicationSettings currentSettings, int taskId, bool cancel, bool dismiss)
        {
            var queryStringBuilder = new QueryStringBuilder(currentSettings.CurrentQueryContext)
                .AddTaskId(taskId)
                .AddCancel(cancel)
                .AddDismiss(dismiss);

            return WebAccessor.Get<TaskInformation>(ServiceName, "UpdateTask", queryStringBuilder.ToString());
        }

        /// <summary>
        /// The processed report; its file name comes from the reply's Content-Disposition header.
        /// </summary>
        public MemoryStream GetTaskResult(int taskId, out string filename)
        {
            // Set from inside the response inspector below; it stays null if that callback never
            // runs or the header is missing.
            string contentDisposition = null;
            // Unlike the other calls here, this query builder is created without a settings query
            // context and carries only the task id.
            MemoryStream result = WebAccessor.Get<MemoryStream>(ServiceName, "GetTaskResult", new QueryStringBuilder().AddTaskId(taskId).ToString(),
                responseInspectorOpt: response => contentDisposition = response.GetResponseHeader("Content-Disposition"));

            // With no Content-Disposition header, filename comes back null while the stream is
            // still returned.
            filename = contentDisposition == null ? null : DeserializeUtil.ExtractFileNameFromContentDispositionHeader(contentDisposition);
            return result;
        }
    }
}
