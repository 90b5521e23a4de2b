// Stand-in for Microsoft.Practices.Prism.Modularity (Prism 4 modularity, not served by any
// package registry): only the members the project calls.
using System;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module that the module manager initializes once it is loaded.</summary>
    public interface IModule
    {
        void Initialize();
    }

    /// <summary>When a module is initialized: as soon as it is available, or when asked for.</summary>
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    /// <summary>Names a module class and tells whether it loads on demand.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }
    }
}
