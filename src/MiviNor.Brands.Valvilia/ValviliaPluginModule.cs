using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Valvilia
{
    /// <summary>
    /// Prism module for loading the plugin on demand
    /// </summary>
    [Module(ModuleName = "ValviliaPluginModule", OnDemand = true)]
    [ModuleExport("ValviliaPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    public class ValviliaPluginModule : IModule
    {
        /// <summary>
        /// Has no body: loading this module on demand brings the assembly in, so MEF can find the
        /// IBrandCatalog export.
        /// </summary>
        public void Initialize()
        {
        }
    }
}
