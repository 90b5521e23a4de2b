/*
 * Prism module exported through MEF for on-demand loading, so it is initialized only when
 * requested, and its Initialize does no work.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Fenvito
{
    [ModuleExport("FenvitoPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "FenvitoPluginModule", OnDemand = true)]
    public class FenvitoPluginModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
