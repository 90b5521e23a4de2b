/*
 * Registers the Raptor plugin as a Prism module through MEF, loaded only on demand; initialization
 * does nothing.
 */
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Raptor
{
   [ModuleExport("RaptorPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
   [Module(ModuleName = "RaptorPluginModule", OnDemand = true)]
   public class RaptorPluginModule : IModule
   {
      /// <summary>
      /// No setup is needed when the module loads.
      /// </summary>
      public void Initialize()
      {
      }
   }
}
