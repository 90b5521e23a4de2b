/*
 * Registers TalviVanPluginModule with Prism's MEF modularity so it loads on demand rather than at
 * startup. Its Initialize method does no work when the module loads.
 */
using MiviNor.Client.ServicesInterface.Branding;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.TalviVan
{
    [ModuleExport("TalviVanPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "TalviVanPluginModule", OnDemand = true)]
    public class TalviVanPluginModule : IModule
    {
        public void Initialize()
        {

        }
    }
}
