/*
 * Registers the ZenleVia brand as an IBrandCatalog export for MEF, with an on-demand Prism module
 * whose Initialize is empty. The plugin uses a feature set with no overrides, so every switch
 * keeps its default, and it reports an empty license text. Its constructor fills the default
 * setting table with the support e-mail, a training playlist, the support and distributor pages,
 * the RSS feed and the chat window address, using the same keys in the same order as Ixrivik.
 */
namespace MiviNor.Brands.ZenleVia
{
    #region Using

    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;
    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Brands.ZenleVia.Resources;
    using MiviNor.Brands.Remote;
    using MiviNor.Brands.Remote.FeatureTree;
    using MiviNor.Brands.Remote.IndustrySolution;
    using MiviNor.Brands.Remote.PropertiesLoader;
    using MiviNor.Brands.Remote.ToolProductTree;
    using MiviNor.Enumerations.Data;
    using Enum = MiviNor.Enumerations.Enum;

    #endregion

    [Export(typeof(IBrandCatalog))]
    public class ZenleViaPlugin : MiviNorClientPlugin
    {
        #region Fields

        /// <summary>
        /// This resolves to the class in MiviNor.Brands.ZenleVia.Resources, bound to
        /// Brand.ZenleVia, not the Ixrivik one.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new AlvonorImageResources();
        
        /// <summary>
        /// Created once per plugin and returned unchanged by every read of Features.
        /// </summary>
        private readonly IBrandCatalogFeatures _features = new ZenleViaFeatures();

        #endregion Fields

        #region Properties

        public override Enum.Brand PluginBrand => Enum.Brand.ZenleVia;

        public override IBrandImageResources ImageResources => _imageResources;

        public override IBrandCatalogFeatures Features => _features;

        /// <summary>
        /// Empty rather than a localized license, as with BridaZo.
        /// </summary>
        public override string EULA => string.Empty;

        #endregion

        #region Constructor

        public ZenleViaPlugin() : base(null, null, null, null)
        {
            // Written through the indexer, so an existing entry for this key is replaced. On a
            // standard dictionary, the Add calls for the other keys would throw if a key were
            // already present.
            DefaultBrandSettingToValues[BrandSettingType.SupportEmailAddress] = "support@catalog.example";
            DefaultBrandSettingToValues.Add(BrandSettingType.TrainingVideoUrl, @"https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportWebpageUrl, @"http://www.tooling-three.example/content/en/support.html");
            DefaultBrandSettingToValues.Add(BrandSettingType.DistributorsWebPageUrl, @"http://www.tooling-three.example/en/resources/distributor-finder.html");
            // Enum.Brand.ZenleVia is written by name into the feed path.
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSUrl, $"http://rss.catalog.example/{Enum.Brand.ZenleVia}" );
            DefaultBrandSettingToValues.Add(BrandSettingType.OnlineChatWindowUrl, @"https://chat.tooling-three.example/chat/");
        }
        #endregion
    }

    [ModuleExportAttribute("ZenleViaPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [ModuleAttribute(ModuleName = "ZenleViaPluginModule", OnDemand = true)]
    public class ZenleViaPluginModule : IModule
    {
        #region IModule Members

        public void Initialize()
        {
        }

        #endregion
    }
}
