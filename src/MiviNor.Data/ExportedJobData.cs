/*
 * Mutable result of a job export: the exported stream, a list of tool assembly warnings, the
 * export options and an optional count that stays null unless set.
 */
using System.Collections.Generic;
using System.IO;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface;
using MiviNor.Interface.Export;

namespace MiviNor.Data
{
    public class ExportedJobData: IExportedJobData
    {
        public Stream ExportedJobStream { get; set; }

        public List<IToolAssemblyWarnings> ExportJobWarnings { get; set; }

        public IExportOptions ExportOptions { get; set; }

        public int? ExceededLimitOfToolAssemblies { get; set; }
        public ExportedJobData() { }
    }
}
