using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.Models;

namespace MiviNor.DataContracts.Models
{
    /// <inheritdoc />
    [DataContract(Namespace = "MiviNor.DataContracts.Models")]
    [KnownType(typeof(ToolAssemblyModelMissingComponent))]
    public class ToolAssemblyModelFileInfo : IToolAssemblyModelFileInfo
    {
        /// <inheritdoc />
        [DataMember]
        public string Filename { get; set; }

        /// <inheritdoc />
        [DataMember]
        public List<IToolAssemblyModelMissingComponent> MissingComponents { get; set; }
    }
}
