/*
 * Collects the warnings raised for an export job: a count of tool assemblies over a limit and a
 * warning entry per tool assembly. IsEmpty tells whether any of this needs reporting.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Common.Core;
using MiviNor.DataContracts.Models;
using MiviNor.DataContractsInterface.ExportJob;

namespace MiviNor.DataContracts.ExportJob
{
    [Serializable]
    [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
    [KnownType(typeof(ToolAssemblyWarnings))]
    public partial class ExportJobWarnings : IExportJobWarnings
    {
        [DataMember]
        public int? ExceededLimitOfToolAssemblies { get; set; }

        [DataMember]
        public List<IToolAssemblyWarnings> ToolAssemblyWarnings { get; set; }

        /// <summary>
        /// A count of null or 0 together with no list entries gives true. A count of 3 gives false
        /// whatever the list holds.
        /// </summary>
        public bool IsEmpty()
        {
            return !(ExceededLimitOfToolAssemblies.HasValue && ExceededLimitOfToolAssemblies > 0)
                && !ToolAssemblyWarnings.AnyOpt();
        }
    }
}
