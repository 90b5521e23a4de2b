/*
 * Publishes the Melvirix brand to MEF as an IBrandCatalog, supplying its brand value, feature
 * flags and image resources. The base constructor gets null for all four loader arguments. The
 * constructor body then seeds the inherited DefaultBrandSettingToValues with this brand's default
 * settings.
 */
using MiviNor.Brands.Remote;
using MiviNor.Brands.Remote.FeatureTree;
using MiviNor.Brands.Remote.IndustrySolution;
using MiviNor.Brands.Remote.PropertiesLoader;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System.ComponentModel.Composition;

namespace MiviNor.Brands.Melvirix
{
    /// <summary>
    /// MEF finds this class under the IBrandCatalog contract and builds it through the public
    /// parameterless constructor.
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class MelvirixPlugin : MiviNorClientPlugin
    {

        public override Brand PluginBrand => Brand.Melvirix;
        public override IBrandCatalogFeatures Features => _features;
        public override IBrandImageResources ImageResources => _imageResources;
        public override string EULA => string.Empty;
        /// <summary>
        /// Both objects are created once per plugin instance, so each read of Features or
        /// ImageResources returns the same object.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new Resources.MelvirixImageResources();
        private readonly IBrandCatalogFeatures _features = new MelvirixFeatures();

        /// <summary>
        /// All four loaders are passed as null.
        /// </summary>
        public MelvirixPlugin() : base(null, null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.YoutubeURL, @"https://www.youtube.com/playlist?list=EXAMPLE_PLAYLIST");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmailAddress, @"brand.support@vendor.example");
            // Facebook is added with a null value and Twitter with an empty string.
            DefaultBrandSettingToValues.Add(BrandSettingType.FacebookURL, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.TwitterURL, @"");
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSURL, @"http://rss.vendor.example");
        }
    }
}
