using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// This class has no DataContract attribute, although it is listed as a known type, so how it
  /// serializes depends on the serializer's rules for types without a contract.
  /// </summary>
  public class MachiningFeatureStringProperty : MachiningFeatureProperty, IMachiningFeatureStringProperty
  {
  }
}
