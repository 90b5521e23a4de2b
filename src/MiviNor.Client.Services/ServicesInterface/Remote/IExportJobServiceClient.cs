/*
 * Declares four Stream-returning exports: a job, a list of job assemblies, a list of library tool
 * assemblies and a single tool assembly. Each takes IExportOptions, a filePath and
 * IApplicationSettings, and none takes a callback. Each export has a warnings call for the same
 * target that takes flags for GTM and LWM models and an optional callback. The list-based exports
 * take a ToolLibraryType, but their warnings calls do not. QueueExportJob returns ITaskInformation
 * and takes no filePath.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Enumerations.User;
using MiviNor.Interface.Export;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IExportJobServiceClient : IServiceClient
    {
        Stream ExportJob(long jobId, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings);
        Stream ExportJobAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings);
        Stream ExportLibraryToolAssemblies(List<long> toolAssemblyIds, ToolLibraryType toolLibraryType, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings);
        Stream ExportToolAssembly(long toolAssemblyId, IExportOptions exportOptions, string filePath, IApplicationSettings applicationSettings);
        /// <summary>
        /// The warnings calls take two booleans, gtmModelsRequested and lwmModelsRequested, in
        /// place of IExportOptions.
        /// </summary>
        IExportJobWarnings GetExportJobWarnings(long jobId, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null);
        IExportJobWarnings GetExportJobAssembliesWarnings(List<long> toolAssemblyIds, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null);
        IExportJobWarnings GetExportLibraryAssembliesWarnings(List<long> toolAssemblyIds, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null);
        IExportJobWarnings GetExportToolAssemblyWarnings(long toolAssemblyId, bool gtmModelsRequested, bool lwmModelsRequested, IApplicationSettings applicationSettings, OnResult<IExportJobWarnings> cb = null);
        /// <summary>
        /// QueueExportJob returns task information rather than a Stream, and it takes no filePath.
        /// </summary>
        ITaskInformation QueueExportJob(long jobId, IExportOptions exportOptions, IApplicationSettings applicationSettings);
    }
}
