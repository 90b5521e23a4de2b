/*
 * Registers an on-demand Prism module, exported through MEF as IModule under the name
 * EldatixPluginModule, whose initialization does no work.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace CalviZo
{
    [ModuleExport("EldatixPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "EldatixPluginModule", OnDemand = true)]
    public class EldatixPluginModule : IModule
    {
        public void Initialize()
        {
        }
    }

}
