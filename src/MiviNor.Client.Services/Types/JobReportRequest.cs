/*
 * Holds the options for a job report download request: the file format and whether the tool item
 * table and the performance table are included.
 */
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Types
{
    public class JobReportRequest : IJobReportRequest
    {
        #region IJobReportRequest implementation

        public ReportDownloadFileFormat FileFormat { get; set; }

        public bool ToolItemTable { get; set; }

        public bool PerformanceTable { get; set; }

        #endregion

        /// <summary>
        /// A new request asks for a PDF that includes both tables.
        /// </summary>
        public JobReportRequest()
        {
            FileFormat = ReportDownloadFileFormat.Pdf;
            ToolItemTable = true;
            PerformanceTable = true;
        }
    }
}
