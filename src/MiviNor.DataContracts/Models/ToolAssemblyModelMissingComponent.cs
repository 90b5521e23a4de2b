/*
 * Identifies one missing component of a tool assembly model by catalog number, material number and
 * grade, all plain strings that may be null.
 */
using MiviNor.DataContractsInterface.Models;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Models
{
    [DataContract(Namespace = Namespaces.ModelsDCNamespace)]
    public class ToolAssemblyModelMissingComponent : IToolAssemblyModelMissingComponent
    {
        #region Data members
        [DataMember]
        public string CatalogNumber { get; set; }

        [DataMember]
        public string MaterialNumber { get; set; }

        [DataMember]
        public string Grade { get; set; }
        #endregion
    }
}
