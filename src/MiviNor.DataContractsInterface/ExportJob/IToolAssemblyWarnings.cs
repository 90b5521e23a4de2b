using System.Collections.Generic;

using MiviNor.DataContractsInterface.Models;

namespace MiviNor.DataContractsInterface.ExportJob
{

    /// <summary>
    ///     Contains all warnings for a tool assembly.
    /// </summary>
    public interface IToolAssemblyWarnings
    {
        /// <summary>
        ///     Gets or sets the name of the tool.
        /// </summary>
        /// <value>The name of the tool.</value>
        string ToolName { get; set; }

        /// <summary>
        ///     Gets or sets the missing mc types.
        /// </summary>
        /// <value>The missing mc types.</value>
        List<string> MissingMcTypes { get; set; }

        /// <summary>
        ///     Gets or sets the missing GTM components.
        /// </summary>
        /// <value>The missing GTM components.</value>
        List<IToolAssemblyModelMissingComponent> MissingGtmComponents { get; set; }

        /// <summary>
        ///     Gets or sets the missing LWM components.
        /// </summary>
        /// <value>The missing LWM components.</value>
        List<IToolAssemblyModelMissingComponent> MissingLwmComponents { get; set; }
    }
}
