// Stands in for the TinyIoC inversion-of-control container (TinyIoC namespace), which no package
// registry serves: the container interface the client code is written against.
using System;
using System.Collections.Generic;

namespace TinyIoC
{
    public interface IIocContainer
    {
        void Register<T>(T instance);
        void Register<T>(Func<IIocContainer, T> factory);
        void Register<TInterface, TImplementation>() where TImplementation : TInterface;
        void Register<TInterface, TImplementation>(string name) where TImplementation : TInterface;
        void RegisterAsSingleton<T>();
        T Resolve<T>();
        object Resolve(Type type);
        bool CanResolve(Type type);
        IEnumerable<T> ResolveAll<T>();
        void BuildUp(object obj);
    }
}
