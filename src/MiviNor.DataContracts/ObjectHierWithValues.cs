/*
 * Object with an optional parent id and a list of property values, plus lookups that pick one
 * value by PropId. ObjectPropertyValue is registered as a known type so the interface-typed Values
 * list can deserialize.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ObjectPropertyValue))]
    public class ObjectHierWithValues : DatabaseObject, IObjectHierWithValues
    {
        [DataMember]
        public long? ParentObjId { get; set; }

        [DataMember]
        public IEnumerable<IObjectPropertyValue> Values { get; set; }

        public string NodeName => GetStringValue(PropId.NodeName);

        public string GetStringValue(PropId propertyId)
        {
            // Returns null when Values is null or nothing matches, but SingleOrDefault throws if
            // two entries share the id.
            return Values?.SingleOrDefault(v => v.PropertyId == propertyId)?.StringValue;
        }

        public decimal? GetNumericValue(PropId propertyId)
        {
            return Values?.SingleOrDefault(v => v.PropertyId == propertyId)?.NumericValue;
        }
    }
}
