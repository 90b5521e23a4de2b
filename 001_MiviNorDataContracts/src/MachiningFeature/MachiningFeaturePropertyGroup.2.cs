using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// A group is either of groups or of properties, and both subtypes are registered so that lists
  /// typed by the base interface can hold either kind.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof (MachiningFeaturePropertyGroupOfGroups))]
  [KnownType(typeof (MachiningFeaturePropertyGroupOfProperties))]
  public class MachiningFeaturePropertyGroup : IMachiningFeaturePropertyGroup
  {
    [DataMember]
    public string FeaturePropertyGroupName { get; set; }

    [DataMember]
    public int FeaturePropertyGroupId { get; set; }

    [DataMember]
    public bool HasChildGroupForChoices { get; set; }

    [DataMember]
    public bool IsAChoice { get; set; }

    [DataMember]
    public bool IsAnonymous { get; set; }
  }
}
