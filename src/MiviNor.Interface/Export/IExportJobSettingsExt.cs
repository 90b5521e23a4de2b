using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.Interface.Export
{
    /// <summary>
    /// Extends the IExportJobSettings from the API to add features needed client side,
    /// such as the ability to save export settings and to programmatically export a job to
    /// the partner tool.
    /// </summary>
    public interface IExportJobSettingsExt : IExportJobSettings
    {
        /// <summary>
        /// The API settings this extension wraps.
        /// </summary>
        IExportJobSettings ParentExportJobSettings { get; }

        /// <summary>
        /// Exports job to partner tool.
        /// </summary>
        /// <param name="exportedJobZipFilePath">Exported job zip file path.e.g. D:\Project\SolidEdge\base\MTConnectSim2ndGear\work\3773_6.zip</param>
        /// <returns>True - success; False - fail</returns>
        bool ExportJobToPartnerTool(string exportedJobZipFilePath);
    }
}
