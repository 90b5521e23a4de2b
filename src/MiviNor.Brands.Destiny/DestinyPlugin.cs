/*
 * Exports the Destiny brand to MEF as an IBrandCatalog and fills the MiviNorClientPlugin base with
 * this brand's default settings, images, feature flags and license text.
 */
using System.ComponentModel.Composition;

using MiviNor.Brands.Remote;
using MiviNor.Brands.Destiny.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Destiny
{
    [Export(typeof(IBrandCatalog))]
    public class DestinyPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// The base is given null for all four arguments, and the constructor body then fills
        /// DefaultBrandSettingToValues with one entry per setting type.
        /// </summary>
        public DestinyPlugin() : base(null, null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.VideoResource, "https://www.youtube.com/playlist?list=PLACEHOLDER_PLAYLIST_ID");
            DefaultBrandSettingToValues.Add(BrandSettingType.ContactInfo, "support@toolcatalog.example");
            // Sales numbers are stored as null, while blocks get an empty string, so these two
            // settings do not share the same empty form.
            DefaultBrandSettingToValues.Add(BrandSettingType.SalesNumbers, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.Blocks, string.Empty);
            DefaultBrandSettingToValues.Add(BrandSettingType.RssFeed, @"http://rss.toolcatalog.example/brand");
        }

        public override Brand PluginBrand { get { return Brand.Destiny; } }

        /// <summary>
        /// Each get creates a new instance rather than returning a cached one, and the Features
        /// getter below does the same.
        /// </summary>
        public override IBrandImageResources ImageResources { get { return new DestinyImageResources(); } }

        public override IBrandCatalogFeatures Features { get { return new DestinyFeatures(); } }

        public override string EULA { get { return string.Empty; } }
    }
}
