/*
 * Declares a report request: the download file format and flags for including the performance
 * table and the tool item table.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.ServicesInterface.Types
{
    public interface IJobReportRequest
    {
        ReportDownloadFileFormat FileFormat { get; set; }
        bool PerformanceTable { get; set; }
        bool ToolItemTable { get; set; }
    }
}
