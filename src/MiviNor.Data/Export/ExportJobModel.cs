/*
 * Pairs one selected job with the export options chosen for it, so the job and its settings can
 * travel together through an export.
 */
using MiviNor.Interface;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface.Export;

namespace MiviNor.Data.Export
{
    public class ExportJobModel : IExportModel
    {
        public IJob SelectedJob { get; private set; }
        public ExportOptions Options { get; set; }

        public ExportJobModel(IJob job)
        {
            SelectedJob = job;
        }
    }
}
