using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// A map of interface-typed lists needs MachiningFeatureThreadingProperties registered as a known
  /// type, or the serializer cannot resolve the concrete items.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeatureThreadingProperties))]
  public class MachiningFeatureThreadingPropertiesMap : IMachiningFeatureThreadingPropertiesMap
  {
    [DataMember]
    public Dictionary<string, List<IMachiningFeatureThreadingProperties>> TheMap { get; set; }
  } 
}
