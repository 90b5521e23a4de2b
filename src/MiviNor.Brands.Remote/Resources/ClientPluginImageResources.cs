/*
 * Builds relative PNG paths for a brand's images. Each property passes a fixed image key to one
 * helper, which combines it with the brand given to the constructor, both lowercased, so the
 * properties return path strings rather than image data.
 */
using System.Reflection;
using MiviNor.Client.BrandInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Remote.Resources
{
	public abstract class ClientPluginImageResources : IBrandImageResources
	{
		protected Assembly PluginAssembly { get; set; }

		private Brand ClientBrand { get; set; }

		protected ClientPluginImageResources(Brand brand, Assembly pluginAssembly)
		{
			PluginAssembly = pluginAssembly;
			ClientBrand = brand;
		}

	    public string ArtworkBottom => GetImageStreamFromResources("ArtworkBottom");

	    public string Logo => GetImageStreamFromResources("Logo");

	    public string SubLogo => GetImageStreamFromResources("SubLogo");

	    public string TileLogo => GetImageStreamFromResources("TileLogo");

	    public string TileBottom => GetImageStreamFromResources("TileBottom");

	    public string TileLogoRight => GetImageStreamFromResources("TileLogoRight");

	    public string TileLogoBackground => GetImageStreamFromResources("TileLogoBackground");

		public string CustomLogo => GetImageStreamFromResources("CustomLogo");

	    private string GetImageStreamFromResources(string imageName)
		{
			// For a Brand value named Foo, Logo yields /Icons/FromDesktop/branding/foo/logo.png.
			// The path is rebuilt on every property read.
			return $"/Icons/FromDesktop/branding/{ClientBrand.ToString().ToLowerInvariant()}/{imageName.ToLowerInvariant()}.png";
		}
	}
}
