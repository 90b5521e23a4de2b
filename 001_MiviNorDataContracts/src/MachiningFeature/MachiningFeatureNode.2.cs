using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// FeatureInformation is typed as an interface, so MachiningFeature must be listed as a known
  /// type for it to round-trip.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeature))]
  public class MachiningFeatureNode : MachiningFeatureNodeBase, IMachiningFeatureNode
  {
    [DataMember]
    public IMachiningFeature FeatureInformation { get; set; }
  }
}
