/*
 * Registers the QuaroFen plugin as a Prism module exported through MEF and initialized only on
 * demand. Initialize does no work.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.QuaroFen
{
	[Module(ModuleName = "QuaroFenPluginModule", OnDemand = true)]
	[ModuleExport("QuaroFenPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
	public class QuaroFenPluginModule : IModule
	{
		public void Initialize()
		{
		}
	}
}
