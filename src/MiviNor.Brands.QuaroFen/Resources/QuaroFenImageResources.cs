/*
 * Supplies QuaroFen's images by passing the brand and this plugin's own assembly to
 * ClientPluginImageResources.
 */
using MiviNor.Brands.Remote.Resources;
using MiviNor.Enumerations.Enum;
using System.Reflection;

namespace MiviNor.Brands.QuaroFen.Resources
{
	public class QuaroFenImageResources : ClientPluginImageResources
	{
		public QuaroFenImageResources() : base(Brand.QuaroFen, Assembly.GetExecutingAssembly())
		{ }
	}
}
