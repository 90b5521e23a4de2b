/*
 * Dictionary-backed property bag keyed by PropId that reads and writes only string and decimal
 * values through typed helpers; both helpers first add an entry holding just the PropertyId when
 * the key is missing.
 */
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;

namespace MiviNor.Data
{
    public class PropertyContainerObject
    {
        private Dictionary<PropId, IObjectPropertyValue> _properties = new Dictionary<PropId, IObjectPropertyValue>();

        public Dictionary<PropId, IObjectPropertyValue> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        public T GetProperty<T>(PropId propertyId)
        {
            // Reading a missing key adds an entry as a side effect, so plain lookups grow
            // Properties.
            if (!_properties.TryGetValue(propertyId, out _))
            {
                _properties.Add(propertyId, new ObjectPropertyValueExtended() { PropertyId = propertyId });
            }

            if (typeof(T) == typeof(string))
            {
                return (T)Convert.ChangeType(_properties[propertyId].StringValue, typeof(T));
            }

            if (typeof(T) == typeof(decimal))
            {
                // A null NumericValue reads as 0; e.g. GetProperty<decimal> on a new key returns
                // 0m.
                return (T)Convert.ChangeType(_properties[propertyId].NumericValue ?? 0m, typeof(decimal));
            }

            // Any other T, even int, returns default(T) without looking at the stored value.
            return default(T);
        }

        public void SetProperty<T>(PropId propertyId, T value)
        {
            if(!_properties.TryGetValue(propertyId, out _))
            {
                _properties.Add(propertyId, new ObjectPropertyValueExtended() { PropertyId = propertyId });
            }

            // Types other than string and decimal match neither branch, so the value is dropped
            // but the newly added entry stays.
            if(typeof(T) == typeof(string))
            {
                _properties[propertyId].StringValue = (string)Convert.ChangeType(value, typeof(string));
            }

            if (typeof(T) == typeof(decimal))
            {
                _properties[propertyId].NumericValue = (decimal)Convert.ChangeType(value, typeof(decimal));
            }
        }

    }
}
