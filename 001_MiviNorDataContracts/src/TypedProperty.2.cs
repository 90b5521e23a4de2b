using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts;

/// <summary>
/// Metadata for one catalog property. The ids are serialized as private ints, and the public PropId
/// properties cast them without range checks.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class TypedProperty : DataContractsInterface.ITypedProperty
{
    /// <summary>
    /// DataMember on private fields lets the serializer reach the raw ints behind the enum-typed
    /// properties.
    /// </summary>
    [DataMember]
    private int _propertyId;
    
    [DataMember]
    private int? _parentPropertyId;

    [DataMember]
    private int? _unitPartnerPropertyId;

    [DataMember]
    public string Callout { get; set; }

    [DataMember]
    public string ColumnName { get; set; }

    [DataMember]
    public string DatabaseGeneralSpec { get; set; }

    [DataMember]
    public string FieldUnits { get; set; }

    [DataMember]
    public bool HasEnumValues { get; set; }

    [DataMember]
    public bool? IsVisibleFilter { get; set; }

    [DataMember]
    public bool MultiLanguage { get; set; }

    [DataMember]
    public bool MultiValued { get; set; }

    [DataMember]
    public int? MaxCharacters { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public byte? NumericPrecision { get; set; }

    [DataMember]
    public byte? NumericScale { get; set; }

    /// <inheritdoc />
    public PropId? ParentPropertyId
    {
        // A null id stays null through both casts.
        get => (PropId?) _parentPropertyId;
        set => _parentPropertyId = (int?) value;
    }

    [DataMember]
    public bool PlusMinusSign { get; set; }

    /// <inheritdoc />
    public PropId PropertyId
    {
        get => (PropId) _propertyId;
        set => _propertyId = (int) value;
    }

    [DataMember]
    public PropertyType PropertyType { get; set; }

    [DataMember]
    public PropertyGroup PropertyGroupId { get; set; }

    [DataMember]
    public PropertySubGroup PropertySubGroupId { get; set; }

    /// <inheritdoc />
    public PropId? UnitPartnerPropertyId
    {
        get => (PropId?) _unitPartnerPropertyId;
        set => _unitPartnerPropertyId = (int?) value;
    }

    [DataMember]
    public bool ValueIsRange { get; set; }

    [DataMember]
    public Units Units { get; set; }

    /// <summary>
    /// Takes raw database-style integers and casts them straight to enums. Casting short to an enum
    /// accepts any value, so out-of-range ids are not rejected here.
    /// </summary>
    public static TypedProperty Create(
        string callout, string columnName, string databaseGeneralSpec, string fieldUnits,
        bool hasEnumValues, bool? isVisibleFilter, bool multiLanguage, bool multiValued, int? maxCharacters,
        string name, byte? numericPrecision, byte? numericScale, int? parentPropertyId, int? unitPartnerPropertyId,
        bool plusMinusSign, int propertyId, short propertyTypeId, short propertyGroupId, short propertySubGroupId,
        bool valueIsRange, Units units)
    {
        // Assigning through the PropId properties stores the ints in the private serialized
        // fields.
        var tp = new TypedProperty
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
        return tp;
    }
}
