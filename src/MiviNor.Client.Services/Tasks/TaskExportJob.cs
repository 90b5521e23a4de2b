using System;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Export;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Exports a job into the file named by the download info, with the warnings for the models
    /// requested, the same way TaskExportToolAssembly does for assemblies.
    /// </summary>
    public class TaskExportJob : TaskExportBase<IExportedJobData>
    {
        /// <summary>
        /// The warnings of a restored export, as the text they were saved as.
        /// </summary>
        public string WarningsAsText { get; }

        public TaskExportJob(IDownloadFileInfo downloadedFileInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            Action<IExportedJobData> onBackgroundTaskCompleteHandler,
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null,
            IApplicationSettings applicationSettings = null)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, downloadedFileInfo)
        {
        }

        /// <summary>
        /// A finished export restored from the saved task records.
        /// </summary>
        public TaskExportJob(IDownloadFileInfo downloadedFileInfo, IExportedJobData returnData, string warningsAsText,
            IApplicationObjectsProvider applicationObjectsProvider, IApplicationSettings applicationSettings)
            : base(applicationObjectsProvider, applicationSettings, null, null, null, returnData, downloadedFileInfo)
        {
            WarningsAsText = warningsAsText;
            SetRestored(downloadedFileInfo);
        }

        public Task Run(long jobId, IExportOptions exportOptions, string filePath)
        {
            return Execute(() =>
            {
                var client = ToolClient.MiviNorClient.ExportJobServiceClient;
                var exportedJob = client.ExportJob(jobId, exportOptions, filePath, AppSettings);

                // As for assemblies, the Auto2020MconnectCsv format asks for no warnings.
                var warnings = exportOptions.ExportPackageFormat != ExportJobOptionEnumValueDefinition.Auto2020MconnectCsv
                    ? client.GetExportJobWarnings(jobId, Converters.IsGtmModelRequested(exportOptions), Converters.IsLwmModelRequested(exportOptions), AppSettings)
                    : new ExportJobWarnings();

                return new ExportedJobData()
                {
                    ExportedJobStream = exportedJob,
                    ExportOptions = exportOptions,
                    ExportJobWarnings = warnings.ToolAssemblyWarnings,
                    ExceededLimitOfToolAssemblies = warnings.ExceededLimitOfToolAssemblies
                };
            });
        }
    }
}
