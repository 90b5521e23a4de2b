/*
 * Declares a Prism module, exported through MEF, that loads only on demand. Its Initialize method
 * does nothing.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Ixrivik
{
    /// <summary>
    /// Both attributes take the name from nameof, so they match each other and the class name.
    /// </summary>
    [ModuleExport(
        nameof(IxrivikPluginModule),
        typeof(IModule),
        InitializationMode = InitializationMode.OnDemand)]
    [Module(
        ModuleName = nameof(IxrivikPluginModule),
        OnDemand = true)]
    public class IxrivikPluginModule : IModule
    {
        public void Initialize() { }
    }
}
