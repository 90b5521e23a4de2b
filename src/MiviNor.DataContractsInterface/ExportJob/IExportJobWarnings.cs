using System.Collections.Generic;
namespace MiviNor.DataContractsInterface.ExportJob
{
    /// <summary>
    ///     Contains all warnings coming from the model generator. Example returned warning:
    ///     Tool VHX-00201 is missing GTM components like Drill. Tool VHX-00201 is missing LWM components like Drill.
    /// </summary>
    public interface IExportJobWarnings
    {
        /// <summary>
        ///     Gets or sets the value when export job exceeded max # of export tool assemblies.
        /// </summary>
        /// <value>Assembly # Limit</value>
        int? ExceededLimitOfToolAssemblies { get; set; }

        /// <summary>
        ///     Gets or sets the toolAssemblyWarnings.
        /// </summary>
        /// <value>The toolAssemblyWarnings.</value>
        List<IToolAssemblyWarnings> ToolAssemblyWarnings { get; set; }
    }

}
