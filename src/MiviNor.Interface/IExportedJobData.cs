/*
 * The result of a job export: the exported stream, per-assembly warnings, the export options, and
 * a nullable int tied to an exceeded limit of tool assemblies.
 */
using System.Collections.Generic;
using System.IO;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.Interface
{
    public interface IExportedJobData
    {
        Stream ExportedJobStream { get; set; }
        List<IToolAssemblyWarnings> ExportJobWarnings { get; set; }
        Export.IExportOptions ExportOptions { get; set; }
        int? ExceededLimitOfToolAssemblies { get; set; }
    }
}
