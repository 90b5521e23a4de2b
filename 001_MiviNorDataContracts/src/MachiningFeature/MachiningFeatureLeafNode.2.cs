using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// This type adds no members and only marks a node as a leaf in the node tree, so it is
  /// distinguished purely by its type.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  public class MachiningFeatureLeafNode : MachiningFeatureNode, IMachiningFeatureLeafNode
  {
  }
}
