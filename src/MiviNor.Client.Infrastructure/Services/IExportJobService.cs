namespace MiviNor.Client.Infrastructure.Services
{
  using System;

  using MiviNor.Client.Services.Proxy;
  using MiviNor.Client.Services.Tasks;
  using MiviNor.Client.ServicesInterface.Settings;
  using MiviNor.DataContractsInterface.ExportJob;
  using MiviNor.Interface;
  using MiviNor.Interface.Export;

  /// <summary>
  /// Interface for exporting a job
  /// </summary>
  public interface IExportJobService
  {
    /// <summary>
    /// Export a job.
    /// </summary>
    /// <param name="downloadedFileInfo">The directory path to download the exported job into</param>
    /// <param name="applicationSettings">Application settings</param>
    /// <param name="onBackgroundTaskCompleteHander">Callback for background task completion.</param>
    /// <param name="exportOptions">Export options</param>
    /// <param name="completedHandler">Completion callback.</param>
    /// <param name="exceptionHandler">Exception callback.</param>
    /// <returns>The <see cref="TaskBase"/> which will export the job.</returns>
    TaskBase ExportJob(
        IDownloadFileInfo downloadedFileInfo,
        IApplicationSettings applicationSettings,
        Action<IExportedJobData> onBackgroundTaskCompleteHander,
        IExportOptions exportOptions,
        Action completedHandler,
        Action<Exception> exceptionHandler);
        
    /// <summary>
    /// Export tool assemblies in Excel.
    /// </summary>
    /// <param name="downloadedFileInfo">The directory path to download the exported job into</param>
    /// <param name="applicationSettings">Application settings</param>
    /// <param name="onBackgroundTaskCompleteHandler">Callback for background task completion.</param>
    /// <param name="exportOptions">Export options</param>
    /// <param name="completedHandler">Completion callback.</param>
    /// <param name="exceptionHandler">Exception callback.</param>
    /// <returns>The <see cref="TaskBase"/> which will export the tool assemblies.</returns>
    TaskBase ExportToolAssemblies(
        IDownloadFileInfo downloadedFileInfo,
        IApplicationSettings applicationSettings,
        Action<IExportedJobData> onBackgroundTaskCompleteHandler,
        IExportOptions exportOptions,
        Action completedHandler = null,
        Action<Exception> exceptionHandler = null);

    /// <summary>
    /// Gets the export job warnings.
    /// </summary>
    /// <param name="toolSelectionClient">Tool Selection client</param>
    /// <param name="applicationSettings">application</param>
    /// <param name="jobId">Job id</param>
    /// <param name="gtmModelsRequested">Gives if GTM models are requested.</param>
    /// <param name="lwmModelsRequested">Gives if LWM models are requested.</param>
    /// <param name="onCompletedCallback">On completed callback.</param>
    /// <param name="completedHandler">Completion callback.</param>
    /// <param name="exceptionHandler">Exception callback.</param>
    void GetExportJobWarnings(IToolSelectionClient toolSelectionClient, IApplicationSettings applicationSettings, long jobId, bool gtmModelsRequested, bool lwmModelsRequested, Action<IExportJobWarnings> onCompletedCallback, Action completedHandler, Action<Exception> exceptionHandler);
  }
}
