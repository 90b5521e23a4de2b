/*
 * Declares this brand's Prism module and exports it through MEF under the name
 * DestinyPluginModule, marked on-demand so it is not initialized at startup.
 */
using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Destiny
{
    [ModuleExport("DestinyPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "DestinyPluginModule", OnDemand = true)]
    public class DestinyPluginModule : IModule
    {

        /// <summary>
        /// Left empty because the module needs no setup of its own.
        /// </summary>
        public void Initialize()
        {
        }
    }
}
