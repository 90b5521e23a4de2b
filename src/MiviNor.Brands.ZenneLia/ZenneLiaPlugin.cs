/*
 * Exposes one brand's catalog plugin to MEF, alongside a matching on-demand Prism module. The
 * plugin creates its image resources and feature flags once as fields, and its property overrides
 * return those same instances. It reports the ZenneLia brand and, in its constructor, fills the
 * base class's default settings map with support, website, social and feed entries. The module
 * type carries only export metadata.
 */
using System.ComponentModel.Composition;
using System.Reflection;
using MiviNor.Brands.ZenneLia.Resources;
using MiviNor.Brands.Remote;
using MiviNor.Brands.Remote.FeatureTree;
using MiviNor.Brands.Remote.IndustrySolution;
using MiviNor.Brands.Remote.PropertiesLoader;
using MiviNor.Brands.Remote.ToolProductTree;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.ZenneLia
{
    /// <summary>
    /// Exported under the IBrandCatalog contract, so any MEF import of that interface can pick up
    /// this plugin.
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class ZenneLiaPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// Created once per plugin instance, so repeated reads of ImageResources and Features
        /// return the same objects.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new ZenneLiaImageResources();
        private readonly IBrandCatalogFeatures _features = new ZenneLiaFeatures();
        /// <summary>
        /// All four loaders are passed as null.
        /// </summary>
        public ZenneLiaPlugin() : base(null,
                                    null,
                                    null,
                                    null)
        {
            #region Brand Specific Default Settings
            // Brand defaults are keyed by BrandSettingType in the map inherited from the base
            // plugin.
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportPortalURLOverride, "https://www.youtube.com/playlist?list=EXAMPLE_PLAYLIST");

            DefaultBrandSettingToValues.Add(BrandSettingType.BrandSupportEmail, "brand.support@catalog.example");

            DefaultBrandSettingToValues.Add(BrandSettingType.BrandWebsite, null);

            DefaultBrandSettingToValues.Add(BrandSettingType.BrandFacebook, string.Empty);

            DefaultBrandSettingToValues.Add(BrandSettingType.BrandRSS, "http://rss.catalog.example");
            #endregion
        }

        public override Brand PluginBrand
        {
            get
            {
                return Brand.ZenneLia;
            }
        }

        public override IBrandImageResources ImageResources
        {
            get
            {
                return _imageResources;
            }
        }

        public override IBrandCatalogFeatures Features
        {
            get
            {
                return _features;
            }
        }

        public override string EULA
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Registered with Prism for on-demand loading, so this module is only initialized when it is
    /// explicitly requested. Its Initialize method does no work.
    /// </summary>
    [Module(ModuleName = "ZenneLiaPluginModule", OnDemand = true)]
    [ModuleExport("ZenneLiaPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    public class ZenneLiaPluginModule : IModule
    {
        public void Initialize()
        {
        }
    }

}
