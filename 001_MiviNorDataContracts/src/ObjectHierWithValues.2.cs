using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts;

/// <summary>
/// A hierarchy node whose attributes travel as a list of property values instead of fixed members.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(ObjectPropertyValue))]
public class ObjectHierWithValues : DatabaseObject, IObjectHierWithValues
{
    /// <inheritdoc />
    [DataMember]
    public long? ParentObjId { get; set; }

    /// <inheritdoc />
    [DataMember]
    public IEnumerable<IObjectPropertyValue> Values { get; set; }

    /// <inheritdoc />
    public string NodeName => GetStringValue(PropId.Nod_NodeName);

    /// <inheritdoc />
    public string GetStringValue(PropId propertyId)
    {
        // A null Values list reads as no value rather than throwing.
        if (Values != null)
        {
            // SingleOrDefault throws if two values share one PropertyId, so each property must
            // appear at most once.
            var match = Values.SingleOrDefault(v => v.PropertyId == propertyId);
            if (match != null)
                return match.StringValue;
        }
        return null;
    }

    /// <inheritdoc />
    public decimal? GetNumericValue(PropId propertyId)
    {
        if (Values != null)
        {
            var match = Values.SingleOrDefault(v => v.PropertyId == propertyId);
            if (match != null)
                return match.NumericValue;
        }
        return null;
    }
}
