/*
 * A factory that builds a TypedProperty from plain column-style values, copying each argument into
 * its matching property. Along the way it converts integer and short identifiers into the PropId,
 * PropertyType, PropertyGroup and PropertySubGroup enumerations.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts;
public partial class TypedProperty : DataContractsInterface.ITypedProperty
{

    /// <summary>
    /// The enum casts are unchecked, so an id with no named enum member still produces a value
    /// instead of throwing. The nullable ids keep their nullness: a null parentPropertyId gives a
    /// null ParentPropertyId, while 42 gives (PropId)42.
    /// </summary>
    public static TypedProperty Create(
        string callout, string columnName, string databaseGeneralSpec, string fieldUnits,
        bool hasEnumValues, bool? isVisibleFilter, bool multiLanguage, bool multiValued, int? maxCharacters,
        string name, byte? numericPrecision, byte? numericScale, int? parentPropertyId, int? unitPartnerPropertyId,
        bool plusMinusSign, int propertyId, short propertyTypeId, short propertyGroupId, short propertySubGroupId,
        bool valueIsRange, Units units)
    {
        // The object initializer runs after the parameterless constructor, so these arguments
        // overwrite any values that constructor sets for the same properties.
        return new TypedProperty
                 {
                     Callout = callout,
                     ColumnName = columnName,
                     DatabaseGeneralSpec = databaseGeneralSpec,
                     FieldUnits = fieldUnits,
                     HasEnumValues = hasEnumValues,
                     IsVisibleFilter = isVisibleFilter,
                     MultiLanguage = multiLanguage,
                     MultiValued = multiValued,
                     MaxCharacters = maxCharacters,
                     Name = name,
                     NumericPrecision = numericPrecision,
                     NumericScale = numericScale,
                     ParentPropertyId = (PropId?) parentPropertyId,
                     PlusMinusSign = plusMinusSign,
                     PropertyId = (PropId) propertyId,
                     PropertyType = (PropertyType) propertyTypeId,
                     PropertyGroupId = (PropertyGroup) propertyGroupId,
                     PropertySubGroupId = (PropertySubGroup) propertySubGroupId,
                     UnitPartnerPropertyId = (PropId?) unitPartnerPropertyId,
                     ValueIsRange = valueIsRange,
                     Units = units
                 };
    }
}
