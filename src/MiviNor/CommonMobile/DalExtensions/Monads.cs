/*
 * Null-guarded projection: With returns the selector's result for a non-null object, and the
 * supplied default otherwise.
 */
using System;

namespace MiviNor.CommonMobile.DalExtensions
{
    public  static class Monads
    {
        public static T1 With<T, T1>(this T obj, Func<T, T1> value, T1 defaultValue = default(T1))
        {
            if (obj == null) return defaultValue;
            return value(obj);
        }
    }
}
