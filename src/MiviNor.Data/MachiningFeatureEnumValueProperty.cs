/*
 * Describes a machining-feature property that adds a valid enum value and a multi-select flag to
 * the base property fields. The parameterized constructor only passes its arguments to the base
 * class and leaves both new members unset.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Data
{
    public class MachiningFeatureEnumValueProperty : MachiningFeaturePropertyExt, IMachiningFeatureEnumValueProperty
    {
        public IMachiningValidEnumValue ValidEnumValue { get; set; }
        public bool SupportsMultiSelect { get; set; }
    
        public MachiningFeatureEnumValueProperty()
        {
        }

        public MachiningFeatureEnumValueProperty(int propertyId, string shortDescription, string caption, string toolTips, int propertyImageId, string displaySymbol, int? displayImageId, bool isMandatory) : base(propertyId, shortDescription, caption, toolTips, propertyImageId, displaySymbol, displayImageId, isMandatory)
        {
        }
    }
}
