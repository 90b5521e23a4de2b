/*
 * Specializes the export-settings wrapper only by passing the settings to its base.
 * ExportJobToPartnerTool is not overridden, so it still returns true.
 */
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.Data.Export
{
    public class LanriNorExportJobSettingsExt : ExportJobSettingsExt
    {
        public void Tst()
        {
        }
        public LanriNorExportJobSettingsExt(IExportJobSettings parentExportJobSettings) : base(parentExportJobSettings)
        {
        }
    }
}
