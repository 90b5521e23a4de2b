/*
 * Static helpers that drop a caller's Java object reference, and that empty a Java list of Java
 * dictionaries after clearing and disposing each dictionary.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace MiviNor.UI.Droid.Infrastructure
{
    public static class FragmentHelper
    {
        public static void DisposeObject<T1>(ref T1 obj) where T1 : Object
        {
            if (obj != null)
            {
                obj = null;
            }
        }

        public static void ClearData(JavaList<IDictionary<string,object>> javaList)
        {
            foreach (var dictionary in javaList)
            { 
                // The cast throws InvalidCastException if an element is not a
                // JavaDictionary<string, object>.
                var values = (JavaDictionary<string, object>)dictionary;
                values.Clear();
                values.Dispose();
            }
            javaList.Clear();
        }
    }
}
