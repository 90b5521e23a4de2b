/*
 * Keeps at most one object per type in memory, acting as an in-application clipboard keyed by the
 * generic type argument. Set stores or replaces the object for a type, and Get returns it or null.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion // Using Directives

namespace MiviNor.Client.Infrastructure.Services
{
    public class ApplicationClipboardService : IApplicationClipboardService
    {
        #region IApplicationClipboardService

        // Get
        public T Get<T>() where T : class
        {
            // The key is the compile-time T, not the object's runtime type, so data stored with
            // Set<Base> is found only by Get<Base>, not by Get<Derived>.
            if (_bucket.ContainsKey(typeof(T)))
            {
                return _bucket[typeof(T)] as T;
            }

            return null;
        }

        // Set
        public void Set<T>(T data) where T : class
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            Type clipboardDataType = typeof(T);

            // Removing first lets a second Set for the same type replace the stored value, since
            // Dictionary.Add throws on a duplicate key.
            if (_bucket.ContainsKey(typeof(T)))
            {
                _bucket.Remove(typeof(T));
            }

            _bucket.Add(clipboardDataType, data);
        }
        #endregion // IApplicationClipboardService

        #region Fields
        readonly Dictionary<Type, object> _bucket = new Dictionary<Type, object>();
        #endregion // Fields
    }
}
