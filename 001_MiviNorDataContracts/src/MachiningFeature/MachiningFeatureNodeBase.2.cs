using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// The child list holds interface instances, so every concrete node subtype that can appear in it
  /// must be registered here.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeatureNode))]
  [KnownType(typeof(MachiningFeatureLeafNode))]
  public class MachiningFeatureNodeBase : IMachiningFeatureNodeBase
  {
    [DataMember]
    public int SequenceCount { get; set; }

    [DataMember]
    public List<IMachiningFeatureNodeBase> FeatureSubClassNodes { get; set; }
  }
}
