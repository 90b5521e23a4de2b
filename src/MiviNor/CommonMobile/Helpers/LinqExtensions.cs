/*
 * Provides WithMax, which returns the element whose selected key is largest, comparing keys
 * through IComparable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.Helpers
{
    public static class LinqExtensions
    {
        public static TSource WithMax<TSource>(this IEnumerable<TSource> source, Func<TSource, IComparable> maxSelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Arrays are used directly, and other sequences are materialised once so they are
            // enumerated a single time.
            TSource[] sourceArray = source as TSource[] ?? source.ToArray();
            if (!sourceArray.Any())
            {
                throw new Exception("Source is empty");
            }
            TSource first = sourceArray.First();
            foreach (TSource item in sourceArray.Skip(1))
            {
                // The strict greater-than keeps the earliest element on ties. The selector also
                // runs again on the current best for every item.
                if (maxSelector(item).CompareTo(maxSelector(first)) > 0)
                {
                    first = item;
                }
            }
            return first;
        }
    }
}
