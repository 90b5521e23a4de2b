/*
 * Supplies IComparer<T> from a lambda, either a full Comparison<T> or a key selector whose results
 * are compared with CompareTo.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.Common.Core
{
    public class AnonymousComparer<T> : IComparer<T>
    {
        private Comparison<T> _comparison;

        public AnonymousComparer(Comparison<T> comparison)
        {
            _comparison = comparison;
        }
        #region IComparer<T> Members

        public int Compare(T x, T y)
        {
            return _comparison(x, y);
        }
        #endregion
    }

    public class AnonymousFieldComparer<T, TField> : IComparer<T> where TField : IComparable
    {
        private Func<T, TField> _func;
        public AnonymousFieldComparer(Func<T, TField> func)
        {
            _func = func;
        }

        #region IComparer<T> Members

        public int Compare(T x, T y)
        {
            // The selector runs for both arguments on every comparison, with no caching of keys.
            return _func(x).CompareTo(_func(y));
        }

        #endregion
    
    }
}
