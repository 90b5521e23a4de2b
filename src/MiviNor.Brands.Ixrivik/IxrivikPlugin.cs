/*
 * Provides the Ixrivik brand plugin, which MEF discovers as an IBrandCatalog. The constructor
 * fills DefaultBrandSettingToValues with support, distributor, news-feed and chat defaults. The
 * read-only properties then hand out the brand enum value, the image resources, the feature flags,
 * the EULA text and the custom-solution help string.
 */
using System.ComponentModel.Composition;

using MiviNor.Brands.Ixrivik.Resources;
using MiviNor.Brands.Remote;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.LocalizableResources;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Ixrivik
{
    /// <summary>
    /// The export contract is IBrandCatalog, so consumers importing that interface receive this
    /// plugin.
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class IxrivikPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// These fields are created once for each plugin instance. The ImageResources and Features
        /// properties therefore return the same objects on every call.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new AlvonorImageResources();
        private readonly IBrandCatalogFeatures _features = new IxrivikFeatures();

        /// <summary>
        /// The defaults are added during construction, so they are present before any caller reads
        /// the settings.
        /// </summary>
        public IxrivikPlugin()
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.ChatSettings, "https://www.youtube.com/playlist?list=PLYfz_BBrcZh-daK75HlGZF3j71zXfFtOj");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "product.support@catalog-vendor.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportWebsite, "http://www.brand-vendor.example/en/support.html");
            DefaultBrandSettingToValues.Add(BrandSettingType.FindDistributorWebsite, "http://www.brand-vendor.example/en/resources/distributor-finder.html");
            // The news-feed path ends with the enum name, so Brand.Ixrivik gives "Ixrivik" as the
            // last segment.
            DefaultBrandSettingToValues.Add(BrandSettingType.NewsFeedUrl, string.Format("http://rss.catalog-vendor.example/{0}", Brand.Ixrivik));
            DefaultBrandSettingToValues.Add(BrandSettingType.ChatRoomUrl, "https://chat.brand-vendor.example/chat/");
        }

        /// <summary>
        /// AlvonorImageResources is also constructed with Brand.Ixrivik. Keep both naming the same
        /// brand.
        /// </summary>
        public override Enumerations.Enum.Brand PluginBrand => Brand.Ixrivik;
        public override IBrandImageResources ImageResources => _imageResources;
        public override IBrandCatalogFeatures Features => _features;
        /// <summary>
        /// This value is read from the resource class on each access rather than being cached.
        /// </summary>
        public override string EULA => Resource.License_Ixrivik;
        public override string CustomSolutionHelpString => Resource.CustomSolutionHelpLink;
    }
}
