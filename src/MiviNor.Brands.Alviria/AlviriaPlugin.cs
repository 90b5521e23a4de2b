/*
 * Defines the Alviria brand catalog plugin and exports it through MEF as IBrandCatalog so a
 * composition container can discover it. The constructor seeds the inherited default brand
 * settings. The properties report the brand, an empty EULA and brand-specific image resources and
 * features.
 */
namespace MiviNor.Brands.Alviria
{
    #region Namespaces

    using MiviNor.Brands.Remote;
    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Data;
    using System.ComponentModel.Composition;
    using MiviNor.Brands.Remote.Resources;
    using MiviNor.Brands.Alviria.Resources;

    #endregion

    [Export(typeof(IBrandCatalog))]
    public class AlviriaPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// The base constructor runs first, so these entries are added to whatever it has already
        /// prepared.
        /// </summary>
        public AlviriaPlugin()
            : base()
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.WhatsNew, "https://www.youtube.com/playlist?list=PLAYLIST_ID");
            DefaultBrandSettingToValues.Add(BrandSettingType.Email, "support@vendor.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.Phone, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.Website, "");
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSFeed, "http://rss.vendor.example");
        }

        public override Brand PluginBrand
        {
            get { return Brand.Alviria; }
        }

        public override string EULA
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Getter-only auto-property initializers run once per plugin instance, so every read
        /// returns the same object.
        /// </summary>
        public override IBrandImageResources ImageResources { get; } = new AlviriaImageResources();

        public override IBrandCatalogFeatures Features { get; } = new AlviriaFeatures();
    }
}
