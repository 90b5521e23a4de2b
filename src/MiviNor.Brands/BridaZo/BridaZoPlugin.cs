/*
 * Registers the BridaZo brand as an IBrandCatalog export for MEF and pairs it with a Prism module
 * that is loaded only on demand and does nothing in Initialize. The plugin builds one feature set
 * and one image-resource object per instance and returns those same objects on every property
 * read. Its constructor then fills the default setting table with support, distributor and RSS
 * values.
 */
namespace MiviNor.Brands.BridaZo
{
    #region Using

    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.MefExtensions.Modularity;
    using Microsoft.Practices.Prism.Modularity;
    using MiviNor.Client.BrandInterface;
    using MiviNor.Client.ServicesInterface.Branding;
    using MiviNor.Brands.Remote;
    using MiviNor.Brands.Remote.FeatureTree;
    using MiviNor.Brands.Remote.IndustrySolution;
    using MiviNor.Brands.Remote.PropertiesLoader;
    using MiviNor.Brands.Remote.ToolProductTree;
    using MiviNor.Brands.BridaZo.Resources;
    using MiviNor.Enumerations.Data;
    using Enum = MiviNor.Enumerations.Enum;

    #endregion

    [Export(typeof(IBrandCatalog))]
    public class BridaZoPlugin : MiviNorClientPlugin
    {
        #region Fields

        private readonly IBrandImageResources _imageResources = new BridaZoImageResources();

        private readonly IBrandCatalogFeatures _features = new BridaZoFeatures();
        #endregion

        #region Properties

        public override Enum.Brand PluginBrand => Enum.Brand.BridaZo;

        public override IBrandCatalogFeatures Features => _features;

        public override IBrandImageResources ImageResources => _imageResources;

        public override string EULA => string.Empty;
        #endregion

        #region Constructor

        public BridaZoPlugin() : base(null, null, null, null)
        {
            // SupportWebpageUrl is stored as null while DistributorsWebPageUrl is stored as an
            // empty string, so code reading these two settings gets different values back.
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportWebpageUrl, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.DistributorsWebPageUrl, string.Empty);
            // Unlike the other brands, this feed address has no brand name segment appended.
            DefaultBrandSettingToValues.Add(BrandSettingType.RSSUrl, $"http://rss.catalog.example");
        }

        #endregion
    }

    [ModuleExport("BridaZoPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "BridaZoPluginModule", OnDemand = true)]
    public class BridaZoPluginModule : IModule
    {
        #region IModule Members

        public void Initialize()
        {
        }

        #endregion
    }
}
