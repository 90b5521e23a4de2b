/*
 * Requests generated report files from the remote report service and hands back the downloaded
 * data as a stream. Each public method builds a query string from the current settings, the
 * private label and the caller's report request, then downloads the result from an operation under
 * ServiceName. The two methods differ only in what identifies the report: a single job id or a
 * list of tool assembly ids. Any failure is passed to MiviNorClient.WrapException, and the wrapped
 * exception is what the caller receives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Common;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.Remote
{
    public class ReportServiceClient : ServiceClient, IReportServiceClient
    {
        /// <summary>
        /// Gives the base class the shared client and the "/Report.svc" path, which the download
        /// URLs are built on.
        /// </summary>
        public ReportServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/Report.svc")
        {
        }

        public Stream GenerateJobReport(IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, long jobId, IJobReportRequest request)
        {
            try
            {
                // The report options from the request go in after the identifying id; culture and
                // time zone come from the client side, so the server can localise the output.
                var queryStringBuilder = new QueryStringBuilder(currentSettings.CurrentQueryContext)
                    .AddClientAppPrivateLabel(privateLabel)
                    .AddJobId(jobId)
                    .AddJobReportFileFormat(request.FileFormat)
                    .AddJobReportToolItemTable(request.ToolItemTable)
                    .AddJobReportPerformanceTable(request.PerformanceTable)
                    .AddClientCultureName(currentSettings.CurrentLanguage)
                    .AddClientTimeZoneInfo();

                //  Note that we must specificaly allow the use of a custom end-point for this service because job report data may be very lengthy.

                Stream reportDataStream = WebAccessor.DownloadData(ServiceName + "/GenerateJobReport?" + queryStringBuilder, null,
                                                                   210000);
                // The stream is not disposed here, so the caller must read it and close it.
                return reportDataStream;
            }
            catch (Exception ex)
            {
                // This also catches failures raised while building the query, such as a null
                // request or settings, not just download errors.
                throw MiviNorClient.WrapException(ex);
            }
        }

        public Stream GenerateMyToolsReport(IApplicationSettings currentSettings, ClientAppPrivateLabel privateLabel, List<long> toolAssemblyIds, IJobReportRequest request)
        {
            try
            {
                var queryStringBuilder = new QueryStringBuilder(currentSettings.CurrentQueryContext)
                    .AddClientAppPrivateLabel(privateLabel)
                    .AddToolAssemblyIds(toolAssemblyIds)
                    .AddJobReportFileFormat(request.FileFormat)
                    .AddJobReportToolItemTable(request.ToolItemTable)
                    .AddJobReportPerformanceTable(request.PerformanceTable)
                    .AddClientCultureName(currentSettings.CurrentLanguage)
                    .AddClientTimeZoneInfo();

                //  Note that we must specificaly allow the use of a custom end-point for this service because job report data may be very lengthy.

                Stream reportDataStream = WebAccessor.DownloadData(ServiceName + "/GenerateMyToolsReport?" + queryStringBuilder, null,
                                                                   210000);
                return reportDataStream;
            }
            catch (Exception ex)
            {
                throw MiviNorClient.WrapException(ex);
            }
        }
    }
}
