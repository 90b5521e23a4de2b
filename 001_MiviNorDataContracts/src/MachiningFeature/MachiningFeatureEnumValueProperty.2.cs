using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
  [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
  [KnownType(typeof(MachiningValidEnumValue))]
  public class MachiningFeatureEnumValueProperty : MachiningFeatureProperty, IMachiningFeatureEnumValueProperty
  {
    /// <summary>
    /// The default of null makes this usable as a parameterless constructor. With a source
    /// property, only its base fields are copied, and the enum-specific fields keep their defaults.
    /// </summary>
    public MachiningFeatureEnumValueProperty(IMachiningFeatureProperty property = null)
    {
      // DataContractSerializer skips constructors, so this copying happens only when the object is
      // built in code.
      if (null != property)
      {
        Caption       = property.Caption;
        DisplaySymbol = property.DisplaySymbol;
        IsMandatory   = property.IsMandatory;
        PropertyId    = property.PropertyId;
        PropertyImageId = property.PropertyImageId;
        ShortDescription = property.ShortDescription;
        ToolTips      = property.ToolTips;
      }
    }

    [DataMember]
    public IMachiningValidEnumValue ValidEnumValue { get; set; }

    [DataMember]
    public bool SupportsMultiSelect { get; set; }
  }
}
