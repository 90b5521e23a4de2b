/*
 * Registers the Dalnovel brand as an IBrandCatalog export for MEF, with a Prism module that is
 * loaded only on demand and does nothing in Initialize. The plugin creates its feature set and
 * image resources once per instance and returns those same objects on every read. Its license text
 * and custom-solution help come from localized resources. Its constructor fills the default
 * setting table with the support e-mail, support and distributor pages, the RSS feed and the chat
 * window address.
 */
namespace MiviNor.Brands.Dalnovel
{
    #region Using

    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;
    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Brands.Dalnovel.Resources;
    using MiviNor.Brands.Remote;
    using MiviNor.Brands.Remote.FeatureTree;
    using MiviNor.Brands.Remote.IndustrySolution;
    using MiviNor.Brands.Remote.PropertiesLoader;
    using MiviNor.Brands.Remote.ToolProductTree;
    using MiviNor.Enumerations.Data;
    using MiviNor.Common.ClientLocalizableResources;
    using Enum = MiviNor.Enumerations.Enum;

    #endregion

    [Export(typeof(IBrandCatalog))]
    public class DalnovelPlugin : MiviNorClientPlugin
    {
        #region Fields

        /// <summary>
        /// Field initializers run before the base constructor call, so both fields are already set
        /// if the base constructor reads ImageResources or Features.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new DalnovelImageResources();

        private readonly IBrandCatalogFeatures _features = new DalnovelFeatures();

        #endregion Fields

        #region Properties

        public override Enum.Brand PluginBrand => Enum.Brand.Dalnovel;

        public override IBrandImageResources ImageResources => _imageResources;

        public override IBrandCatalogFeatures Features => _features;

        public override string EULA => Resource.License_Dalnovel;

        public override string CustomSolutionHelpString => Resource.CustomSolutionHelpLink;

        public override string PreferredItemIconImageName => "AllStarIcon.png";

        #endregion

        #region Constructor

        public DalnovelPlugin() : base(null, null, null, null)
        {
            // Set through the indexer instead of Add, so an entry already present for this key is
            // replaced. The remaining keys use Add, which on a standard dictionary throws if the
            // key already exists.
            DefaultBrandSettingToValues[BrandSettingType.SupportEmailAddress] = "support-one@catalog.example";
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportWebpageUrl, @"http://www.tooling-one.example/en/support.html");
            DefaultBrandSettingToValues.Add(BrandSettingType.DistributorsWebPageUrl, @"http://www.tooling-one.example/en/distributors.html");
            // The brand enum's name is interpolated, so renaming Enum.Brand.Dalnovel changes the
            // feed path.
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSUrl, $"http://rss.catalog.example/{Enum.Brand.Dalnovel}");
            DefaultBrandSettingToValues.Add(BrandSettingType.OnlineChatWindowUrl, @"https://chat.tooling-one.example/chat/");
        }
        #endregion
    }

    [ModuleExportAttribute("DalnovelPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [ModuleAttribute(ModuleName = "DalnovelPluginModule", OnDemand = true)]
    public class DalnovelPluginModule : IModule
    {
        #region IModule Members

        public void Initialize()
        {
        }

        #endregion
    }
}
