/*
 * Orders items of T by a key that the given selector extracts, comparing the two keys with
 * IComparable.CompareTo.
 */
namespace MiviNor.Common
{
    using System;
    using System.Collections.Generic;
    public class AnonymousFieldComparer<T, TField> : IComparer<T>
        where TField : IComparable
    {
        private Func<T, TField> _func;
        public AnonymousFieldComparer(Func<T, TField> func)
        {
            _func = func;
        }
        public int Compare(T x, T y)
        {
            // The selector runs twice per call, and a null key for x throws.
            return _func(x).CompareTo(_func(y));
        }
    } // AnonymousFieldComparer
} // MiviNor.Common
