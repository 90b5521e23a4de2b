/*
 * Serves as a per-type object cache and factory: Get<T> returns the stored object for T, otherwise
 * creates one by reflection and stores it, and falls back to the static TinyIoC container only
 * when creation throws. Instance is a process-wide default built lazily through the nested holder
 * class unless a replacement is assigned. Set<T> stores or replaces the object for a type
 * directly.
 */
using System;
using System.Collections.Concurrent;
using MiviNor.Common;
using MiviNor.Interface;

namespace MiviNor.Common.Core
{
    public sealed class ApplicationObjectsProvider : IApplicationObjectsProvider
    {
        private static IApplicationObjectsProvider _instance;

        public static IApplicationObjectsProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The nested class's static constructor runs on first access, so the default
                    // provider is built once and only when no replacement was set.
                    return NestedInstance.Instance;
                }
                else
                {
                    return _instance;
                }
            }
            set
            {
                _instance = value;
            }
        }

        public static TinyIoC.IIocContainer Container { get; set; }
        public void Dispose()
        {
            _objectBucket.Clear();
        }

        private readonly ConcurrentDictionary<Type, object> _objectBucket = new ConcurrentDictionary<Type, object>();

        public ApplicationObjectsProvider()
        {
        }

        public T Get<T>(params object[] objects)
        {
            try
            {
                if (_objectBucket.ContainsKey(typeof(T)))
                {
                    return (T)_objectBucket[typeof(T)];
                }

                var ObjectToCreateType = typeof(T);
                if (!ReflectionHelper.IsAbstract(ObjectToCreateType))
                {
                    // The extra objects are constructor arguments; they only matter on the first
                    // Get for a type, since later calls return the stored object.
                    var newObj = (T)Activator.CreateInstance(typeof(T), objects);
                    _objectBucket.TryAdd(typeof(T), newObj);
                    return newObj;
                }
                else
                {
                    // For an abstract type such as an interface, the implementation is looked up
                    // in the same namespace by dropping the first character of the name, so
                    // Foo.IBar resolves to Foo.Bar; GetType throws when none is found, which sends
                    // the call to the container.
                    var namespaceString = ObjectToCreateType.Namespace + "." + ObjectToCreateType.Name.Substring(1);
                    Type type = Type.GetType(namespaceString, true);
                    if (type != null)
                    {
                        var newObj = (T)Activator.CreateInstance(type, objects);
                        _objectBucket.TryAdd(typeof(T), newObj);
                        return newObj;
                    }
                }

            }
            catch 
            {
                // The container is tried when creation or the type lookup threw.
                if (Container != null)
                {
                    var type = typeof(T);
                    if(ReflectionHelper.IsClass(type) && Container.CanResolve(type))
                    {
                        return (T)Container.Resolve(type);
                    }
                }
                return default(T);
            }
            return default(T);
        }

        public void Set<T>(object obj)
        {
            if (_objectBucket.ContainsKey(typeof(T)))
            {
                _objectBucket[typeof(T)] = obj;
            }
            else
            {
                _objectBucket.TryAdd(typeof(T), obj);
            }
        }

        private class NestedInstance
        {
            internal static readonly IApplicationObjectsProvider Instance;
            static NestedInstance()
            {
                Instance = new ApplicationObjectsProvider();
            }
        }
    }
}
