/*
 * Names a tool assembly model file and lists its missing components.
 */
using MiviNor.DataContractsInterface.Models;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Models
{
    [KnownType(typeof(ToolAssemblyModelMissingComponent))]
    [DataContract(Namespace = Namespaces.ModelsDCNamespace)]
    public class ToolAssemblyModelFileInfo : IToolAssemblyModelFileInfo
    {
        #region Data members
        [DataMember]
        public string Filename { get; set; }

        /// <summary>
        /// The elements are typed by interface, so ToolAssemblyModelMissingComponent is registered
        /// as a known type for deserialization.
        /// </summary>
        [DataMember]
        public List<IToolAssemblyModelMissingComponent> MissingComponents { get; set; }

        #endregion
    }
}
