/*
 * Declares a Prism module named AlviriaPluginModule that is exported through MEF and loaded only
 * on demand. Initialize has an empty body.
 */
namespace MiviNor.Brands.Alviria
{
    #region Namespaces

    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;

    #endregion

    [ModuleExport("AlviriaPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "AlviriaPluginModule", OnDemand = true)]   
    public class EwsPluginModule : IModule
    {
        public void Initialize()
        { }

    }
}
