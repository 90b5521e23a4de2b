/*
 * Describes how a typed property is stored and shown: its database column and spec, units, numeric
 * precision and scale, and value form (range, multi-valued, multi-language or enum).
 * ITypedPropertyExt pairs one such property with a fractional flag.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface
{
    public interface ITypedPropertyExt
    {
        bool IsFractional { get; }
        ITypedProperty TypedProperty { get; }
    }

    public interface ITypedProperty
    {
        string Callout { get; set; }
        string ColumnName { get; set; }
        string DatabaseGeneralSpec { get; set; }
        string FieldUnits { get; set; }
        bool HasEnumValues { get; set; }
        bool? IsVisibleFilter { get; set; }
        bool MultiLanguage { get; set; }
        bool MultiValued { get; set; }
        int? MaxCharacters { get; set; }
        string Name { get; set; }
        byte? NumericPrecision { get; set; }
        byte? NumericScale { get; set; }
        /// <summary>
        /// The parent and unit-partner links are nullable PropIds, so a property can have neither,
        /// unlike the required PropertyId.
        /// </summary>
        PropId? ParentPropertyId { get; set; }
        PropId? UnitPartnerPropertyId { get; set; }
        bool PlusMinusSign { get; set; }
        PropId PropertyId { get; set; }
        PropertyType PropertyType { get; set; }
        PropertyGroup PropertyGroupId { get; set; }
        PropertySubGroup PropertySubGroupId { get; set; }
        bool ValueIsRange { get; set; }
        Units Units { get; set; }
        short? IsoIndex { get; set; }
    }
}
