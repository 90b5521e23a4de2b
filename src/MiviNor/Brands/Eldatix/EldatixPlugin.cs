/*
 * Defines the Eldatix brand plugin, exported to MEF as an IBrandCatalog, along with its catalog
 * features. EldatixFeatures builds on DefaultFeatures, turning off ANSI quick search and
 * relabeling two columns. Each plugin instance creates one features object and one image resources
 * object and returns them from its overrides. Its constructor then seeds default brand settings.
 */
using MiviNor.Brands.Remote;
using MiviNor.Brands.Remote.FeatureTree;
using MiviNor.Brands.Remote.IndustrySolution;
using MiviNor.Brands.Remote.PropertiesLoader;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Brands.Eldatix.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System.ComponentModel.Composition;

namespace MiviNor.Brands.Eldatix
{
    public class EldatixFeatures : DefaultFeatures
    {
        public override bool DisplayANSIQuickSearch => false;
        /// <summary>
        /// Expression-bodied, so the header is read from Resource on every access rather than
        /// stored.
        /// </summary>
        public override string CatalogNumberColumnHeader => Resource.ProductName;
        public override string OrderNumberColumnHeader => Resource.MaterialId;
    }

    [Export(typeof(IBrandCatalog))]
    public class EldatixPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// Created once per plugin and returned by the overrides below, so every caller gets the
        /// same instance.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new EldatixImageResources();
        private readonly IBrandCatalogFeatures _features = new EldatixFeatures();

        public override Brand PluginBrand => Brand.Eldatix;
        public override IBrandImageResources ImageResources => _imageResources;
        public override IBrandCatalogFeatures Features => _features;
        public override string EULA => string.Empty;

        /// <summary>
        /// Every loader is passed as null.
        /// </summary>
        public EldatixPlugin()
            : base(null,
                   null,
                   null,
                   null)
        {
            // Runs after the base constructor has finished, filling the defaults it exposes for
            // each setting type.
            DefaultBrandSettingToValues.Add(BrandSettingType.YouTubeURL, "https://www.youtube.com/playlist?list=PLAYLIST_ID");
            DefaultBrandSettingToValues.Add(BrandSettingType.CustomerServiceEmail, "support@brand.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.BrandRSSFeedURL, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.FindADealerURL, "");
            DefaultBrandSettingToValues.Add(BrandSettingType.DefaultRSSFeedUrl, "http://rss.feeds.example");
        }
    }
}
