/*
 * Registers the Fenvito brand with the client through MEF as an IBrandCatalog. It supplies the
 * brand value, image resources, feature switches and an empty EULA, and fills in default brand
 * setting values when it is constructed.
 */
using System.ComponentModel.Composition;
using MiviNor.Brands.Fenvito.Resources;
using MiviNor.Brands.Remote;
using MiviNor.Brands.Remote.FeatureTree;
using MiviNor.Brands.Remote.IndustrySolution;
using MiviNor.Brands.Remote.PropertiesLoader;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Fenvito
{
    [Export(typeof(IBrandCatalog))]
    public class FenvitoPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// All four loaders are passed as null.
        /// </summary>
        public FenvitoPlugin()
            : base(null, null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportVideoLink, "https://videos.toolcatalog.example/support-playlist");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "support@toolcatalog.example");
            // SupportPhone gets a null value and TerritoryOptions an empty string, so both keys
            // are present but carry no content.
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportPhone, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.TerritoryOptions, string.Empty);
            DefaultBrandSettingToValues.Add(BrandSettingType.CatalogFeedUrl, @"http://rss.toolcatalog.example/feed");
        }

        public override Brand PluginBrand
        {
            get { return Brand.Fenvito; }
        }

        public override IBrandImageResources ImageResources
        {
            // Each read of this property, and of Features below, builds a new instance rather than
            // returning a shared one.
            get { return new FenvitoImageResources(); }
        }

        public override IBrandCatalogFeatures Features
        {
            get { return new FenvitoFeatures(); }
        }

        public override string EULA
        {
            get { return string.Empty; }
        }
    }
}
