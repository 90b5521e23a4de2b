using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// Entries may be any registered MachiningFeatureProperty subtype, such as numeric or enum value
  /// properties.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeatureProperty))]
  public class MachiningFeaturePropertyGroupOfProperties : MachiningFeaturePropertyGroup,
    IMachiningFeaturePropertyGroupOfProperties
  {
    [DataMember]
    public List<IMachiningFeatureProperty> FeatureProperties { get; set; }
  }
}
