// Stand-in for Microsoft.Practices.ObjectBuilder2.EnumerableExtensions (Unity's ObjectBuilder2,
// not served by any package registry): only the members the project calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        /// <summary>Runs action on each item of sequence, in order.</summary>
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
