/*
 * Base for every machining feature property, holding the id, short description, caption, tooltip
 * text, image ids, display symbol and mandatory flag. The four KnownType entries let a member
 * typed as this base carry the string, numeric, enum or dependent enum subclass.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;


namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace="MiviNor.DataContracts.MachiningFeature")]
    [KnownType(typeof(MachiningFeatureStringProperty))]
    [KnownType(typeof(MachiningFeatureNumericProperty))]  
    [KnownType(typeof(MachiningFeatureEnumValueProperty))]
    [KnownType(typeof (MachiningFeatureDependentEnumValueProperty))]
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

        /// <summary>
        /// Nullable, unlike PropertyImageId, so a property can have no display image at all.
        /// </summary>
        [DataMember]
        public int? DisplayImageId { get; set; }

        [DataMember]
        public bool IsMandatory { get; set; }
    }
}
