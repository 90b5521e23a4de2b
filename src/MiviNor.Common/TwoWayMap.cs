using System;
using System.Collections;
using System.Collections.Generic;

namespace MiviNor.Common
{
    /// <summary>
    /// One-to-one map that looks up in both directions. Add throws when the key or the value is
    /// already present, so each side stays unique.
    /// </summary>
    public class TwoWayMap<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly Dictionary<TKey, TValue> _forward;
        private readonly Dictionary<TValue, TKey> _reverse;

        public TwoWayMap(IEqualityComparer<TKey> keyComparer = null, IEqualityComparer<TValue> valueComparer = null)
        {
            _forward = new Dictionary<TKey, TValue>(keyComparer);
            _reverse = new Dictionary<TValue, TKey>(valueComparer);
        }

        public void Add(TKey key, TValue value)
        {
            if (_forward.ContainsKey(key) || _reverse.ContainsKey(value))
            {
                throw new ArgumentException("The key or the value is already in the map.");
            }
            _forward.Add(key, value);
            _reverse.Add(value, key);
        }

        /// <summary>Throws KeyNotFoundException for an unknown key.</summary>
        public TValue GetValue(TKey key) => _forward[key];

        /// <summary>Throws KeyNotFoundException for an unknown value.</summary>
        public TKey GetKey(TValue value) => _reverse[value];

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _forward.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
