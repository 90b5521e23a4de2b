/*
 * Adds a lookup that returns the stored value for a key or, when the key is absent, a fallback
 * that defaults to the type's default.
 */
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Helpers
{
    public static class DictionaryHelper
    {
        public static TValue TryGetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default)
        {
            TValue result;

            if (dict.TryGetValue(key, out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
