/*
 * Keeps one shared object per type for the whole process and builds it by reflection on first
 * request. Get returns the cached object if there is one. Otherwise, when
 * ReflectionHelper.IsAbstract reports the type, it builds a same-namespace class whose name drops
 * the first letter; any other type is built directly. The result is cached, so the constructor
 * arguments only matter on that first build. Set stores or replaces the object for a type, so
 * callers can seed it before Get.
 */
namespace MiviNor.Common
{
    using System;
    using System.Collections.Concurrent;
    using MiviNor.Common.Core;
    using MiviNor.Interface;
    public sealed class ApplicationObjectsProvider : IApplicationObjectsProvider
    {
        public static IApplicationObjectsProvider Instance
        {
            get { return NestedInstance.Instance; }
        }
        private readonly ConcurrentDictionary<Type, object> _objectBucket = new ConcurrentDictionary<Type, object>();
        private ApplicationObjectsProvider()
        {
        }
        private class NestedInstance
        {
            internal static readonly IApplicationObjectsProvider Instance = new ApplicationObjectsProvider();
            static NestedInstance()
            {
            }
        }
        public T Get<T>(params object[] objects)
        {
            try
            {
                if (_objectBucket.ContainsKey(typeof(T)) == true)
                    return (T)_objectBucket[typeof(T)];

                var type = typeof(T);
                if (ReflectionHelper.IsAbstract(type))
                {
                    // For example, N.IFoo looks up N.Foo. A name with no assembly is searched only
                    // in the calling assembly and the core library.
                    type = System.Type.GetType(type.Namespace + "." + type.Name.Substring(1));  // remove the 'I' from the front of the interface
                    if (type != null)
                    {
                        var value = (T)Activator.CreateInstance(type, objects);
                        _objectBucket.TryAdd(typeof(T), value);
                        return value;
                    }
                }
                else
                {
                    var value = (T)Activator.CreateInstance(typeof(T), objects);
                    _objectBucket.TryAdd(typeof(T), value);
                    return value;
                }
            }
            catch
            {
                // Any thrown error, such as no matching constructor, returns default(T) and caches
                // nothing.
                return default(T);
            }

            return default(T);
        }
        public void Set<T>(object obj)
        {
            if (_objectBucket.ContainsKey(typeof(T)))
                _objectBucket[typeof(T)] = obj;
            else
                _objectBucket.TryAdd(typeof(T), obj);
        }
    } // ApplicationObjectsProvider
} // MiviNor.Common
