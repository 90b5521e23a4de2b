/*
 * A machining feature property whose value is picked from a set of valid enum values, with more
 * than one choice allowed when SupportsMultiSelect is set.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;


namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningValidEnumValue))]        
    public class MachiningFeatureEnumValueProperty : MachiningFeatureProperty, IMachiningFeatureEnumValueProperty
    {
        [DataMember]
        public IMachiningValidEnumValue ValidEnumValue { get; set; }

        [DataMember]
        public bool SupportsMultiSelect { get; set; }

        /// <summary>
        /// Given a property, copies seven base fields from it. DisplayImageId, ValidEnumValue and
        /// SupportsMultiSelect stay at their defaults. With null, every member keeps its default.
        /// </summary>
        public MachiningFeatureEnumValueProperty(IMachiningFeatureProperty property = null) : base()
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
