/*
 * Pairs a product group and an assembly item group with a list of model complexities. The groups
 * come from the Pub enumerations and the complexities from the Enum enumerations, through separate
 * aliases.
 */
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Enums = MiviNor.Enumerations.Enum;
using PubEnums = MiviNor.Enumerations.Pub;
namespace MiviNor.DataContracts.Models
{
    [DataContract(Namespace = Namespaces.ModelsDCNamespace)]
    public class ToolAssemblyTypeAndComplexities
    {
        #region Data members
        [DataMember]
        public PubEnums.ProductGroup ProductGroup { get; set; }

        [DataMember]
        public PubEnums.AssemblyItemGroup AssemblyItemGroup { get; set; }  //cutter or system

        [DataMember]
        public List<Enums.ModelComplexity> ModelComplexities { get; set; }
        #endregion
    }
}
