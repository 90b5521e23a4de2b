/*
 * Null-tolerant helpers: a null list gives an empty id sequence, false from ContainsOpt, or a new
 * empty list from DenullOpt, while a non-null list is used as it is.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.DrateDex.Property
{
    public static class PropertySpecListExtensions
    {
        public static IEnumerable<PropId> ToEnumerablePropIdsOpt(this PropertySpecList specs)
        {
            return specs != null ? specs.ToEnumerablePropIds() : new List<PropId>();
        }

        public static bool ContainsOpt(this PropertySpecList specs, PropId propId)
        {
            return specs != null && specs.Contains(propId);
        }

        public static PropertySpecList DenullOpt(this PropertySpecList specs)
        {
            return specs != null ? specs : new PropertySpecList();
        }
    }
}
