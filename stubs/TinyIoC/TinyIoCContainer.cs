// Stands in for the TinyIoC inversion-of-control container (TinyIoC namespace), which no package
// registry serves: registrations by instance, factory, implementation type (optionally named) and
// lazy singleton; resolution with constructor injection of the greediest resolvable constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, Exception inner = null)
            : base("Unable to resolve type: " + type.FullName, inner)
        {
        }
    }

    public class TinyIoCContainer : IIocContainer
    {
        private readonly object _lock = new object();
        private readonly Dictionary<(Type, string), Func<object>> _registrations = new Dictionary<(Type, string), Func<object>>();

        private void Add(Type type, string name, Func<object> factory)
        {
            lock (_lock)
                _registrations[(type, name ?? "")] = factory;
        }

        public void Register<T>(T instance) => Add(typeof(T), null, () => instance);

        public void Register<T>(Func<IIocContainer, T> factory) => Add(typeof(T), null, () => factory(this));

        public void Register<TInterface, TImplementation>() where TImplementation : TInterface => Register<TInterface, TImplementation>(null);

        /// <summary>
        /// Each resolve builds a new TImplementation unless that type has its own registration,
        /// whereas real TinyIoC registers an interface-to-implementation pair as a singleton by
        /// default.
        /// </summary>
        public void Register<TInterface, TImplementation>(string name) where TImplementation : TInterface
            => Add(typeof(TInterface), name, () => Resolve(typeof(TImplementation)));

        public void RegisterAsSingleton<T>()
        {
            var lazy = new Lazy<object>(() => Construct(typeof(T)));
            Add(typeof(T), null, () => lazy.Value);
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (_lock)
                _registrations.TryGetValue((type, ""), out factory);
            if (factory != null)
                return factory();
            return Construct(type);
        }

        public bool CanResolve(Type type) => CanResolve(type, new HashSet<Type>());

        private bool CanResolve(Type type, HashSet<Type> visiting)
        {
            lock (_lock)
                if (_registrations.ContainsKey((type, "")))
                    return true;
            return FindConstructor(type, visiting) != null;
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            List<Func<object>> factories;
            lock (_lock)
                factories = _registrations.Where(r => r.Key.Item1 == typeof(T)).Select(r => r.Value).ToList();
            return factories.Select(f => (T)f()).ToList();
        }

        public void BuildUp(object obj)
        {
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.PropertyType.IsValueType || property.GetIndexParameters().Length > 0
                    || property.GetValue(obj) != null || !CanResolve(property.PropertyType))
                    continue;
                try
                {
                    property.SetValue(obj, Resolve(property.PropertyType));
                }
                catch (TinyIoCResolutionException)
                {
                }
            }
        }

        private object Construct(Type type)
        {
            var constructor = FindConstructor(type, new HashSet<Type>());
            if (constructor == null)
                throw new TinyIoCResolutionException(type);
            try
            {
                var args = constructor.GetParameters()
                    .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                    .ToArray();
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException e)
            {
                throw new TinyIoCResolutionException(type, e.InnerException);
            }
        }

        private ConstructorInfo FindConstructor(Type type, HashSet<Type> visiting)
        {
            if (!type.IsClass || type.IsAbstract || type == typeof(string) || type.ContainsGenericParameters || !visiting.Add(type))
                return null;
            try
            {
                return type.GetConstructors()
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType, visiting) || p.HasDefaultValue));
            }
            finally
            {
                visiting.Remove(type);
            }
        }
    }
}
