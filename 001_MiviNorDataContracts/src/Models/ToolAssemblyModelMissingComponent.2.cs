using MiviNor.DataContractsInterface.Models;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Models
{
    /// <inheritdoc />
    [DataContract(Namespace = "MiviNor.DataContracts.Models")]
    public class ToolAssemblyModelMissingComponent : IToolAssemblyModelMissingComponent
    {
        /// <inheritdoc />
        [DataMember]
        public string CatalogNumber { get; set; }

        /// <inheritdoc />
        [DataMember]
        public string MaterialNumber { get; set; }

        /// <inheritdoc />
        [DataMember]
        public string Grade { get; set; }

    }
}
