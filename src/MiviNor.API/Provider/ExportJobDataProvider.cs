/*
 * Forwards export job calls to the export job service wrapper together with the application
 * settings. Every public method first requires a tool selection client, and settings fetched from
 * the service pass through a name-based mapper before being returned.
 */
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data.Export;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface.Provider;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Interface.Export;

namespace MiviNor.API.Provider
{
  public class ExportJobDataProvider : DataProviderBase, IExportJobDataProvider
  {
    private readonly IExportJobServiceClientWrapper _exportJobClient;

    public ExportJobDataProvider(IToolSelectionClient toolClient, IExportJobServiceClientWrapper exportJobClient, IApplicationSettings applicationSettings)
      : base(toolClient, applicationSettings)
    {
      _exportJobClient = exportJobClient;
    }

    public IEnumerable<IExportJobSettings> GetExportJobSettings()
    {
      // Throws when the provider was built without a tool client, even though this call does not
      // use it.
      if (ToolSelectionClient == null)
      {
        throw new System.NullReferenceException("ToolSelectionClient");
      }

      // Select is lazy, so the mapping runs as the caller enumerates, once per enumeration.
      return _exportJobClient.GetExportJobSettings(AppSettings).Select(GetExportJobSettingsObj);
    }

    public bool SaveExportJobSettings(long exportJobSettingsId)
    {
      if (ToolSelectionClient == null)
      {
        throw new System.NullReferenceException("ToolSelectionClient");
      }

      return _exportJobClient.SaveExportJobSettings(exportJobSettingsId, AppSettings);
    }
    
    public Stream ExportJob(long jobId, IExportOptions exportOptions, string filePath)
    {
      if (ToolSelectionClient == null)
      {
        throw new System.NullReferenceException("ToolSelectionClient");
      }

      return _exportJobClient.ExportJob(jobId, exportOptions, filePath, AppSettings);
    }

    public ITaskInformation QueueExportJob(long jobId, IExportOptions exportOptions, string filePath)
    {
      if (ToolSelectionClient == null)
      {
        throw new System.NullReferenceException("ToolSelectionClient");
      }

      // Queues the export and returns task information rather than a stream.
      return _exportJobClient.QueueExportJob(jobId, exportOptions, AppSettings);
    }
    
    private IExportJobSettings GetExportJobSettingsObj(IExportJobSettings exportJobSettings)
    {
      // Only one exact, case-sensitive settings name is wrapped in the extended settings type; any
      // other name, or a null name, returns the original object.
      switch (exportJobSettings.Name)
      {
        case "LanriNor Tool Management System":
          return new LanriNorExportJobSettingsExt(exportJobSettings);
        default:
          return exportJobSettings;
      }
    }
  }
}
