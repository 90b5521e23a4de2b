/*
 * Exports the brand plugin through MEF as an IBrandCatalog. It supplies the brand value, an empty
 * EULA, and one image-resource object and one feature object, both created with the plugin. The
 * constructor passes null for all four base arguments and then fills in default brand settings for
 * support and feed entries. Opening a material number builds a product web address from that
 * number and starts a process on it.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using MiviNor.Brands.Remote;
using MiviNor.Brands.Valvilia.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Valvilia
{
    /// <summary>
    /// Main entry point/point of extension for the brand plugin
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class ValviliaPlugin : MiviNorClientPlugin
    {
        #region Properties

        public override Brand PluginBrand => Brand.Valvilia;

        public override IBrandImageResources ImageResources => _imageResources;

        public override IBrandCatalogFeatures Features => _features;

        public override string EULA => string.Empty;

        #endregion

        #region Fields

        /// <summary>
        /// Each field is created once per plugin instance, and its property returns that same
        /// object on every call.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new ValviliaImageResources();
        private readonly IBrandCatalogFeatures _features = new ValviliaFeatures();

        #endregion

        #region ctor

        public ValviliaPlugin() :
            base(null, null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportYouTubeUrl, "https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "brand.support@vendor.example");
            // The phone number default is null while the contact default is an empty string, so
            // readers of these defaults must handle both.
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportPhoneNumber, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportContact, "");
            DefaultBrandSettingToValues.Add(BrandSettingType.BrandRSSHref, "http://rss.vendor.example");
        }

        #endregion

        #region Public Methods

        public override void OpenMaterialNumberHyperlink(string materialNumber)
        {
            // The material number goes into the address path exactly as passed in.
            Process.Start($"http://products.example/p/{materialNumber}");
        }

        #endregion
    }
}
