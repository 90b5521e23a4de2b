/*
 * Extends the export job client with reading export job settings as an enumerable, and with saving
 * one settings entry identified by a long id, reported as a bool.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface.ExportJob;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IExportJobServiceClientWrapper : IExportJobServiceClient
    {
        IEnumerable<IExportJobSettings> GetExportJobSettings(IApplicationSettings applicationSettings);
        bool SaveExportJobSettings(long exportJobSettingsId, IApplicationSettings applicationSettings);
    }
}
