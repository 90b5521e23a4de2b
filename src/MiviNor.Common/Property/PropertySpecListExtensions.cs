/*
 * Null-tolerant helpers for PropertySpecList: a null list acts as empty, giving an empty id
 * sequence, false from ContainsOpt and a new empty list from DenullOpt, while a non-null list is
 * used as is.
 */
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Property
{
    public static class PropertySpecListExtensions
    {
        public static IEnumerable<PropId> ToEnumerablePropIdsOpt(this PropertySpecList specs)
        {
            if (specs == null)
            {
                return new List<PropId>();
            }
            return specs.ToEnumerablePropIds();
        }

        public static bool ContainsOpt(this PropertySpecList specs, PropId propId)
        {
            return specs != null && specs.Contains(propId);
        }

        public static PropertySpecList DenullOpt(this PropertySpecList specs)
        {
            return specs ?? new PropertySpecList();
         }
    }
}
