using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Common.DrateDex.Property
{
    /// <summary>
    /// Indicates that the extinfo did not indicate the type of the given property.
    /// i.e., XSD method used to query the Home service, which does not support an include/exclude a list of properties
    /// through an XML file.
    /// </summary>
    public class UnknownTypedProperty : ITypedProperty
    {
        /// <summary>
        /// The id is always 0 and the setter discards what it is given.
        /// </summary>
        public PropId PropertyId
        {
            get
            {
                return PropId.Undefined;
            }
            set
            {
            }
        }

        public PropertyType PropertyType
        {
            get
            {
                // The type is always this fixed value; assignments are ignored.
                return (PropertyType)0x3F;
            }
            set
            {
            }
        }

        /// <summary>
        /// The remaining members are plain stored values with no checks.
        /// </summary>
        public string ColumnName { get; set; }
        public string Name { get; set; }
        public string Callout { get; set; }
        public PropertyGroup PropertyGroupId { get; set; }
        public PropertySubGroup PropertySubGroupId { get; set; }
        public byte? NumericPrecision { get; set; }
        public byte? NumericScale { get; set; }
        public int? MaxCharacters { get; set; }
        public string FieldUnits { get; set; }
        public Units Units { get; set; }
        public bool PlusMinusSign { get; set; }
        public bool MultiValued { get; set; }
        public bool MultiLanguage { get; set; }
        public bool ValueIsRange { get; set; }
        public bool HasEnumValues { get; set; }
        public bool? IsVisibleFilter { get; set; }
        public PropId? ParentPropertyId { get; set; }
        public PropId? UnitPartnerPropertyId { get; set; }
        public string DatabaseGeneralSpec { get; set; }
        public short? IsoIndex { get; set; }
    }
}
