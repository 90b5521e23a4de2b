/*
 * Export job service that lists and saves export settings and exports a job either directly or as
 * a queued task.
 */
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.Export;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Interface.Provider
{
    public interface IExportJobDataProvider : IDataServiceProvider
    {
        IEnumerable<IExportJobSettings> GetExportJobSettings();
        bool SaveExportJobSettings(long exportJobSettingsId);
        /// <summary>
        /// Returns a Stream, while QueueExportJob takes the same arguments and returns
        /// ITaskInformation instead.
        /// </summary>
        Stream ExportJob(long jobId, IExportOptions exportOptions, string filePath);
        ITaskInformation QueueExportJob(long jobId, IExportOptions exportOptions, string filePath);
    }
}
