using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  /// <summary>
  /// Properties are stored through the interface in groups, so all derived property types must be
  /// registered on this base.
  /// </summary>
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningFeatureStringProperty))]
  [KnownType(typeof(MachiningFeatureNumericProperty))]
  [KnownType(typeof(MachiningFeatureEnumValueProperty))]
  public class MachiningFeatureProperty : IMachiningFeatureProperty
  {
    [DataMember]
    public int PropertyId { get; set; }

    [DataMember]
    public string ShortDescription { get; set; }

    [DataMember]
    public string Caption { get; set; }

    [DataMember]
    public string ToolTips { get; set; }

    [DataMember]
    public int PropertyImageId { get; set; }

    [DataMember]
    public string DisplaySymbol { get; set; }

    [DataMember]
    public bool IsMandatory { get; set; }
  }
}
