/*
 * Declares a Prism module named CommandPluginModule, exported through MEF and initialized only on
 * demand. Its Initialize method does no work.
 */
namespace MiviNor.Brands.Command
{
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;

    [Module(ModuleName = "CommandPluginModule", OnDemand = true)]
    [ModuleExport("CommandPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    public class CommandPluginModule : IModule
    {
        public void Initialize()
        {
        }
    }
}
