using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// Every concrete implementation of these three interface members has to be listed here, or any
  /// instance of an unlisted type fails to serialize.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningNumericTolerance))]
  [KnownType(typeof(MachiningNumericRange))]
  [KnownType(typeof(MachiningNumericDefaultValue))]
  public class MachiningFeatureNumericProperty : MachiningFeatureProperty, IMachiningFeatureNumericProperty
  {
    [DataMember]
    public IMachiningNumericTolerance Tolerance       { get; set; }

    [DataMember]
    public IMachiningNumericRange ValidRange          { get; set; }

    [DataMember]
    public IMachiningNumericDefaultValue DefaultValue { get; set; }
  }
}
