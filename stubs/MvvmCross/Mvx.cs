// Stands in for MvvmCross (MvvmCross 6, not served by any registry here): the static Mvx entry point
// and its IoC container (MvvmCross, MvvmCross.IoC). Registrations by instance, lazy singleton and
// implementation type; construction injects the greediest constructor whose parameters resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>
        /// Creates a container on first access, so IoCProvider is never null here. In MvvmCross the
        /// provider stays null until a setup initializes it.
        /// </summary>
        static readonly Lazy<IMvxIoCProvider> _provider = new Lazy<IMvxIoCProvider>(() => new MvxIoCContainer());

        public static IMvxIoCProvider IoCProvider => _provider.Value;
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        T Resolve<T>() where T : class;
        bool TryResolve<T>(out T resolved) where T : class;
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        object IoCConstruct(Type type);
    }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
    }

    public class MvxIoCContainer : IMvxIoCProvider
    {
        readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        readonly object _lock = new object();

        public bool CanResolve<T>() where T : class { lock (_lock) return _factories.ContainsKey(typeof(T)); }

        public T Resolve<T>() where T : class => TryResolve(out T r) ? r : throw new MvxIoCResolveException("Failed to resolve type " + typeof(T).FullName);

        public bool TryResolve<T>(out T resolved) where T : class
        {
            Func<object> f;
            lock (_lock) _factories.TryGetValue(typeof(T), out f);
            resolved = (T)f?.Invoke();
            return f != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            lock (_lock) _factories[typeof(TInterface)] = () => theObject;
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(theConstructor);
            lock (_lock) _factories[typeof(TInterface)] = () => lazy.Value;
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            lock (_lock) _factories[typeof(TFrom)] = () => IoCConstruct(typeof(TTo));
        }

        public void ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface =>
            RegisterSingleton((TInterface)IoCConstruct(typeof(TType)));

        public object IoCConstruct(Type type)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = ctor.GetParameters();
                var args = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    Func<object> f;
                    lock (_lock) _factories.TryGetValue(ps[i].ParameterType, out f);
                    if (f != null) args[i] = f();
                    else if (ps[i].IsOptional) args[i] = ps[i].DefaultValue;
                    else ok = false;
                }
                if (ok) return ctor.Invoke(args);
            }
            throw new MvxIoCResolveException("Failed to construct type " + type.FullName + ": no constructor whose parameters resolve");
        }
    }
}
