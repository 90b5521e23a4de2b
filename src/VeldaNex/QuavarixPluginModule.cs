/*
 * Declares an on-demand Prism module exported through MEF as QuavarixPluginModule; its Initialize
 * is empty, so loading it sets nothing up.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;

namespace VeldaNex
{
    [ModuleExport("QuavarixPluginModule",
              typeof(IModule),
              InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "QuavarixPluginModule", OnDemand = true)]
    public class QuavarixPluginModule : IModule
    {        
        public void Initialize()
        {         

        }
    }
}
