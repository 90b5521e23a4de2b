/*
 * Holds the tool-assembly warnings gathered for an export and gives a quick check for whether
 * there are any.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Interface.Export;

namespace MiviNor.Data.Export
{
    public class ExportJobWarningsModel : IExportJobWarningsModel
    {
        public List<IToolAssemblyWarnings> Warnings { get; set; }
        /// <summary>
        /// Warnings must not be null when this is read, because Enumerable.Any throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public bool Any => Warnings.Any();

        public ExportJobWarningsModel(List<IToolAssemblyWarnings> warnings)
        {
            Warnings = warnings;
        }
    }
}
