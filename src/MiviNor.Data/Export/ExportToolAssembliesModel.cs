/*
 * Carries a list of tool assemblies selected for export together with the export options applied
 * to them, using the same model interface as a single-job export.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Interface.Export;

namespace MiviNor.Data.Export
{
    public class ExportToolAssembliesModel : IExportModel
    {
        public IList<IToolAssembly> ToolAssemblies { get; private set; }
        public ExportOptions Options { get; set; }

        public ExportToolAssembliesModel(IList<IToolAssembly> toolAssemblies)
        {
            // The list passed in is stored as it is, so the caller and this model see the same
            // collection.
            ToolAssemblies = toolAssemblies;
        }
    }
}
