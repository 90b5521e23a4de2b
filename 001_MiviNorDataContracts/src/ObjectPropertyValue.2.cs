using System;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// The enum is not serialized; only the int _propertyId is, so enum values not defined on the
/// client still round-trip.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ObjectPropertyValue : DatabaseObject, IObjectPropertyValue
{
    /// <inheritdoc />
    public PropId PropertyId
    {
        // The cast does not validate; an unknown int yields an undefined PropId.
        get => (PropId) _propertyId;
        set => _propertyId = (int) value;
    }

    /// <inheritdoc />
    [DataMember]
    public decimal? NumericValue { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string StringValue { get; set; }

    /// <inheritdoc />
    [DataMember]
    public DateTime? DateValue { get; set; }

    /// <inheritdoc />
    [DataMember]
    public int _propertyId { get; set; }
}
