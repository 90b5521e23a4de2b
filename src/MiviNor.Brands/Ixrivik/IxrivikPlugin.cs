/*
 * Registers the Ixrivik brand as an IBrandCatalog export for MEF, paired with an on-demand Prism
 * module whose Initialize does nothing. Each plugin instance builds one image-resource object and
 * one feature set and returns them on every read. License and custom-solution help text come from
 * localized resources. The constructor fills the default setting table with the support e-mail, a
 * training video playlist, the support and distributor pages, the RSS feed and the chat window
 * address.
 */
namespace MiviNor.Brands.Ixrivik
{
    #region Using

    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;
    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Brands.Ixrivik.Resources;
    using MiviNor.Brands.Remote;
    using MiviNor.Brands.Remote.FeatureTree;
    using MiviNor.Brands.Remote.IndustrySolution;
    using MiviNor.Brands.Remote.PropertiesLoader;
    using MiviNor.Brands.Remote.ToolProductTree;
    using MiviNor.Enumerations.Data;
    using Enum = MiviNor.Enumerations.Enum;

    #endregion

    [Export(typeof(IBrandCatalog))]
    public class IxrivikPlugin : MiviNorClientPlugin
    {
        #region Fields

        /// <summary>
        /// This class is the one in MiviNor.Brands.Ixrivik.Resources, and it is bound to
        /// Brand.Ixrivik.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new AlvonorImageResources();
        
        private readonly IBrandCatalogFeatures _features = new IxrivikFeatures();

        #endregion Fields

        #region Properties

        public override Enum.Brand PluginBrand => Enum.Brand.Ixrivik;

        public override IBrandImageResources ImageResources => _imageResources;

        public override IBrandCatalogFeatures Features => _features;

        public override string EULA => Resource.License_Ixrivik;

        public override string CustomSolutionHelpString => Resource.CustomSolutionHelpLink;

        /// <summary>
        /// Dalnovel gives a different icon file name for this same setting.
        /// </summary>
        public override string PreferredItemIconImageName => "FirstChoiceIcon.png";

        #endregion

        #region Constructor

        public IxrivikPlugin() : base(null, null, null, null)
        {
            // Indexer assignment replaces any value already held for this key, whereas the Add
            // calls below would throw on a duplicate key if the table is a standard dictionary.
            DefaultBrandSettingToValues[BrandSettingType.SupportEmailAddress] = "support@catalog.example";
            DefaultBrandSettingToValues.Add(BrandSettingType.TrainingVideoUrl, @"https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportWebpageUrl, @"http://www.tooling-two.example/content/en/support.html");
            DefaultBrandSettingToValues.Add(BrandSettingType.DistributorsWebPageUrl, @"http://www.tooling-two.example/en/resources/distributor-finder.html");
            // Enum.Brand.Ixrivik is written by name into the feed path.
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSUrl, $"http://rss.catalog.example/{Enum.Brand.Ixrivik}" );
            DefaultBrandSettingToValues.Add(BrandSettingType.OnlineChatWindowUrl, @"https://chat.tooling-two.example/chat/");
        }
        #endregion
    }

    /// <summary>
    /// OnDemand means Prism loads this module only when it is requested by this name, not at
    /// startup.
    /// </summary>
    [ModuleExportAttribute("IxrivikPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [ModuleAttribute(ModuleName = "IxrivikPluginModule", OnDemand = true)]
    public class IxrivikPluginModule : IModule
    {
        #region IModule Members

        public void Initialize()
        {
        }

        #endregion
    }
}
