/*
 * Adds per-tool warning lists to export job warnings: the tool name, missing McTypes, and missing
 * Gtm and Lwm components typed by interface, with their concrete class declared known so it
 * serializes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using MiviNor.DataContracts.Models;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.DataContractsInterface.Models;

namespace MiviNor.DataContracts.ExportJob
{
  [KnownType(typeof(ToolAssemblyModelMissingComponent))]
  public partial class ExportJobWarnings
  {
    #region Public Properties

    [DataMember]
    public string ToolName { get; set; }

    [DataMember]
    public List<string> MissingMcTypes { get; set; }

    [DataMember]
    public List<IToolAssemblyModelMissingComponent> MissingGtmComponents { get; set; }

    [DataMember]
    public List<IToolAssemblyModelMissingComponent> MissingLwmComponents { get; set; }

    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Starts with empty lists so callers can add warnings without null checks.
    /// </summary>
    public ExportJobWarnings()
    {
      // The data contract serializer does not run this constructor, so received instances can
      // still hold null lists where the peer sent none.
      MissingMcTypes = new List<string>();
      MissingGtmComponents = new List<IToolAssemblyModelMissingComponent>();
      MissingLwmComponents = new List<IToolAssemblyModelMissingComponent>();
    }

    #endregion Constructors
  }
}
