/*
 * Declares a Prism module, exported through MEF, that loads on demand rather than at startup;
 * Initialize does no work.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Melvirix
{
    [ModuleExport("MelvirixPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "MelvirixPluginModule", OnDemand = true)]
    public class MelvirixPluginModule : IModule
    {
        public void Initialize() { }
    }
}
