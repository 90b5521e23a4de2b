/*
 * Exposes the inherited export job service client through IExportJobServiceClientWrapper. Each
 * interface method is passed on to an inherited member, sometimes under a different name and
 * sometimes with an extra null argument.
 */
using System.Collections.Generic;
using System.IO;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface.Export;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class ExportJobServiceClientWrapper : Remote.ExportJobServiceClient, IExportJobServiceClientWrapper
    {
        public ExportJobServiceClientWrapper(ServicesInterface.Remote.IMiviNorClient miviNorClient) : base(miviNorClient)
        {
        }

        /// <summary>
        /// The explicit base qualifier sends the call to the inherited member. This method accepts
        /// the same arguments, so an unqualified call would bind back to itself and recurse.
        /// </summary>
        public IEnumerable<IExportJobSettings> GetExportJobSettings(IApplicationSettings applicationSettings) =>
            base.GetExportJobSettings(applicationSettings);

        /// <summary>
        /// The trailing null makes the call bind to the inherited overload with the extra parameter
        /// instead of back to this method.
        /// </summary>
        public bool SaveExportJobSettings(long exportJobSettingsId, IApplicationSettings applicationSettings) =>
            SaveExportJobSettings(exportJobSettingsId, applicationSettings, null);

        public Stream ExportProvidedJob(long jobId, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings) =>
            ExportJob(jobId, exportOptions, filePath, applicationSettings);
            
        public IExportJobWarnings ExportJobWarnings(long jobId, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings) =>
            GetExportJobWarnings(jobId, gtmModelsRequested, lwmModelsRequested, applicationSettings);
            
        public bool ExportJobToLanriNorSoftware(string exportedJobZipFilePath) => false;
    }
}
