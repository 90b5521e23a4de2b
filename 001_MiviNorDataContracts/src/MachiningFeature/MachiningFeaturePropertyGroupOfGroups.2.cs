using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// Each entry may itself be a group of groups, which makes the nesting recursive with no depth
  /// limit in the contract.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeaturePropertyGroup))]
  public class MachiningFeaturePropertyGroupOfGroups : MachiningFeaturePropertyGroup,
    IMachiningFeaturePropertyGroupOfGroups
  {
    [DataMember]
    public List<IMachiningFeaturePropertyGroup> FeaturePropertyGroups { get; set; }
  }
}
