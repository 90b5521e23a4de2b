/*
 * Exports a set of tool assemblies as a stream and collects export warnings for them. Run reads
 * the ids, file path and library type from DownloadedFileInfo. Inside the lambda given to Execute,
 * it picks the export call and the warnings call by ExportActivityType and packs both results into
 * one ExportedJobData. The stream switch and the warnings switch group the activity types the same
 * way, so a new activity type has to be added to both.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MiviNor.Common.Core;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Export;
using MiviNor.Data;
using System.Threading.Tasks;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskExportToolAssembly : TaskExportBase<IExportedJobData>
    {
        public TaskExportToolAssembly(IDownloadFileInfo downloadedMultipleFilesInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            System.Action<IExportedJobData> onBackgroundTaskCompleteHandler,
           System.Action completedHandler = null,
           System.Action<System.Exception> exceptionHandler = null,
           IApplicationSettings applicationSettings = null)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, downloadedMultipleFilesInfo)
        {
        }

        /// <summary>
        /// Returns the Task produced by Execute. The ids, path and library type are captured before
        /// the lambda is built, so the lambda works on those captured values.
        /// </summary>
        public Task Run(IExportOptions exportOptions)
        {
            // ToList takes a snapshot of ObjectIds at call time. The cast requires
            // DownloadedFileInfo to implement IDownloadMultipleFilesInfo.
            var toolAssemblyIds = ((IDownloadMultipleFilesInfo)DownloadedFileInfo).ObjectIds.ToList();
            var filePath = DownloadedFileInfo.FilePath;
            var toolLibraryType = DownloadedFileInfo.ToolLibraryType;
            var result = Execute(() => {
                var exportedJob = GetExportAssembliesStream(toolAssemblyIds, toolLibraryType, exportOptions, filePath);

                // The GTM and LWM flags are passed only to the warnings query, never to the stream
                // export.
                var isGtmModelsRequested = Converters.IsGtmModelRequested(exportOptions);
                var isLwmModelsRequested = Converters.IsLwmModelRequested(exportOptions);

                // For the Auto2020MconnectCsv package format, no warnings are requested from the
                // service; a newly created ExportJobWarnings stands in for them.
                var warnings = exportOptions.ExportPackageFormat != ExportJobOptionEnumValueDefinition.Auto2020MconnectCsv ?
                        GetExportAssembliesWarnings(toolAssemblyIds,
                          DownloadedFileInfo.ExportActivityType,
                          isGtmModelsRequested,
                          isLwmModelsRequested,
                        AppSettings)
                        : new ExportJobWarnings();

                // Only the tool assembly warnings list and the exceeded-limit flag are copied from
                // the warnings object.
                return new ExportedJobData()
                {
                    ExportedJobStream = exportedJob,
                    ExportOptions = exportOptions,
                    ExportJobWarnings = warnings.ToolAssemblyWarnings,
                    ExceededLimitOfToolAssemblies = warnings.ExceededLimitOfToolAssemblies
                };
            });
            return result;
        }

        /// <summary>
        /// Picks the export service call for the current activity type and passes it the caller's
        /// ids, library type, options and path. An activity type outside the switch yields null, so
        /// ExportedJobStream can be null.
        /// </summary>
        private Stream GetExportAssembliesStream(List<long> toolAssemblyIds,
                ToolLibraryType toolLibraryType,
                IExportOptions exportOptions,
                string filePath)
        {
            // Library edits, the libraries and quotes use the library export, machining jobs and current
            // inventory use the job export, and only a single-assembly edit exports by one id.
            switch (DownloadedFileInfo.ExportActivityType)
            {
                case ToolAssemblyActivityType.LibraryEdit:
                case ToolAssemblyActivityType.QuoteJob:
                case ToolAssemblyActivityType.ToolsLibrary:
                case ToolAssemblyActivityType.WorkholdingsLibrary:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.ExportLibraryToolAssemblies(toolAssemblyIds, toolLibraryType, exportOptions, filePath, AppSettings);
                case ToolAssemblyActivityType.MachiningJob:
                case ToolAssemblyActivityType.CurrentToolsInventory:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.ExportJobAssemblies(toolAssemblyIds, toolLibraryType, exportOptions, filePath, AppSettings);
                // Only the first id is exported, and the library type is not passed. The list must
                // not be empty, because First throws InvalidOperationException on an empty list.
                case ToolAssemblyActivityType.EditToolAssembly:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.ExportToolAssembly(toolAssemblyIds.First(), exportOptions, filePath, AppSettings);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Follows the same grouping as the stream switch. Library-style activities ask for library
        /// warnings, and machining jobs and inventory ask for job warnings. A single-assembly edit
        /// asks by its first id, and any other type gets a new empty ExportJobWarnings without a
        /// service call.
        /// </summary>
        private IExportJobWarnings GetExportAssembliesWarnings(List<long> toolAssemblyIds, 
            ToolAssemblyActivityType exportActivityType,
            bool gtmModelsRequested,
            bool lwmModelsRequested,
            IApplicationSettings applicationSettings)
        {
            switch (exportActivityType)
            {
                case ToolAssemblyActivityType.LibraryEdit:
                case ToolAssemblyActivityType.QuoteJob:
                case ToolAssemblyActivityType.ToolsLibrary:
                case ToolAssemblyActivityType.WorkholdingsLibrary:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.GetExportLibraryAssembliesWarnings(toolAssemblyIds, gtmModelsRequested, lwmModelsRequested, AppSettings);
                case ToolAssemblyActivityType.MachiningJob:
                case ToolAssemblyActivityType.CurrentToolsInventory:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.GetExportJobAssembliesWarnings(toolAssemblyIds, gtmModelsRequested, lwmModelsRequested, AppSettings);
                case ToolAssemblyActivityType.EditToolAssembly:
                    return ToolClient.MiviNorClient.ExportJobServiceClient.GetExportToolAssemblyWarnings(toolAssemblyIds.First(), gtmModelsRequested, lwmModelsRequested, AppSettings);
                default:
                    return new ExportJobWarnings();
            }
        }
    }
}
