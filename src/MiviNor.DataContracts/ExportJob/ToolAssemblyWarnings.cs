/*
 * Holds the warnings found for one tool assembly under its tool name: the missing Mc types and the
 * missing components of its Gtm and Lwm models.
 */
using MiviNor.DataContracts.Models;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.DataContractsInterface.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.ExportJob
{
    [Serializable]
    [DataContract(Namespace = "MiviNor.DataContracts.ExportJob")]
    [KnownType(typeof(ToolAssemblyModelMissingComponent))]
    public class ToolAssemblyWarnings : IToolAssemblyWarnings
    {
        [DataMember]
        public string ToolName { get; set; }

        [DataMember]
        public List<string> MissingMcTypes { get; set; }

        [DataMember]
        public List<IToolAssemblyModelMissingComponent> MissingGtmComponents { get; set; }

        [DataMember]
        public List<IToolAssemblyModelMissingComponent> MissingLwmComponents { get; set; }

        /// <summary>
        /// Starts every list empty so callers can add to them at once. DataContractSerializer does
        /// not run constructors, so lists in a deserialized instance depend only on the data
        /// received.
        /// </summary>
        public ToolAssemblyWarnings()
        {
            MissingMcTypes = new List<string>();
            MissingGtmComponents = new List<IToolAssemblyModelMissingComponent>();
            MissingLwmComponents = new List<IToolAssemblyModelMissingComponent>();
        }
    }
}
