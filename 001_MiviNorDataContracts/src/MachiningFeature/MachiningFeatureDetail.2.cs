using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// The groups are held as interfaces, so the group types and their subtypes must be reachable as
  /// known types for deserialization to succeed.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeaturePropertyGroup))]
  public class MachiningFeatureDetail : MachiningFeature, IMachiningFeatureDetail
  {
    [DataMember]
    public List<IMachiningFeaturePropertyGroup> FeatureProperyGroups { get; set; }
  }
}
