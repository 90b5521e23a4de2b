/*
 * Exports an on-demand Prism module through MEF, so this plugin module is initialized only when it
 * is requested; Initialize does no work.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Talrodex
{
    [Module(ModuleName = "TalrodexPluginModule", OnDemand = true)]
    [ModuleExport("TalrodexPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    public class TalrodexPluginModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
