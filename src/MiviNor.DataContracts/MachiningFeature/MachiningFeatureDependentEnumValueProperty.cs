/*
 * An enum-valued machining feature property whose allowed values depend on another property.
 * DependentPropertyId names that property, and DependentValueToEnumValues maps each of its values,
 * as a string key, to the valid enum values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningValidEnumValue))]
    public class MachiningFeatureDependentEnumValueProperty : MachiningFeatureProperty, IMachiningFeatureDependentEnumValueProperty
    {
        [DataMember]
        public int DependentPropertyId { get; set; }

        [DataMember]
        public bool IsSearchable { get; set; }

        [DataMember]
        public Dictionary<string, IMachiningValidEnumValue> DependentValueToEnumValues { get; set; }

        /// <summary>
        /// Given a property, copies seven base fields from it. DisplayImageId, the dictionary,
        /// DependentPropertyId and IsSearchable keep their defaults. With null, nothing is copied.
        /// </summary>
        public MachiningFeatureDependentEnumValueProperty(IMachiningFeatureProperty property = null)
        {
            if (property != null)
            {
                Caption = property.Caption;
                DisplaySymbol = property.DisplaySymbol;
                IsMandatory = property.IsMandatory;
                PropertyId = property.PropertyId;
                PropertyImageId = property.PropertyImageId;
                ShortDescription = property.ShortDescription;
                ToolTips = property.ToolTips;
            }
        }
    }
}
