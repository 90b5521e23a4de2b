/*
 * Adapts a Comparison<T> delegate to IComparer<T>, so a lambda can be passed wherever a comparer
 * object is required.
 */
namespace MiviNor.Common
{
    using System;
    using System.Collections.Generic;
    public class AnonymousComparer<T> : IComparer<T>
    {
        private Comparison<T> _comparison;
        public AnonymousComparer(Comparison<T> comparison)
        {
            _comparison = comparison;
        }
        public int Compare(T x, T y)
        {
            return _comparison(x, y);
        }
    } // AnonymousComparer
} // MiviNor.Common
