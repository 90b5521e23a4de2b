using System.ComponentModel.Composition;
using System.Reflection;
using MiviNor.Brands.Remote;
using MiviNor.Brands.Dalnovel.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Client.LocalizableResources;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace MiviNor.Brands.Dalnovel
{
    /// <summary>
    /// The brand features for Dalnovel
    /// </summary>
    public class DalnovelFeatures : DefaultFeatures
    {
        /// <summary>
        /// Whether to auto-adjust callout tag properties to applicable properties
        /// </summary>
        public override bool AdjustCalloutTagProperties
        {
            // Every flag in this class returns a fixed true and overrides the default, so Dalnovel
            // switches on each of these features whatever the base class returns. Removing an
            // override brings back the base default rather than turning the feature off.
            get { return true; }
        }

        /// <summary>
        /// Whether inventory can be checked
        /// </summary>
        public override bool CanCheckAvailability
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the tool advisor can be accessed
        /// </summary>
        public override bool CanAccessToolAdvisor
        {
            get { return true; }
        }

        /// <summary>
        /// Whether custom solutions can be accessed
        /// </summary>
        public override bool CanAccessCustomTool
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the ecommerce site can be accessed
        /// </summary>
        public override bool CanAccessECommerce
        {
            get { return true; }
        }

        /// <summary>
        /// Whether assembly problems can be reported
        /// </summary>
        public override bool CanReportAssemblyProblem
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the features component can be accessed
        /// </summary>
        public override bool CanAccessFeatures
        {
            get { return true; }
        }

        /// <summary>
        /// Whether RSS is on/off
        /// </summary>
        public override bool IsRssEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Whether support info can be displayed
        /// </summary>
        public override bool CanShowSupportInfo
        {
            get { return true; }
        }
        
        /// <summary>
        /// Whether new tools can be shown
        /// </summary>
        public override bool CanShowNewTools
        {
            get { return true; }
        }

        /// <summary>
        /// Whether preferred tools can be shown
        /// </summary>
        public override bool CanShowPreferredTools
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the inventory system can be used
        /// </summary>
        public override bool CanUseInventorySystem
        {
            get { return true; }
        }

        /// <summary>
        /// Denotes whether undefined item groups should show up in the tree
        /// </summary>
        public override bool DisplayUndefinedItemGroups
        {
            get { return true; }
        }

        /// <summary>
        /// Whether to display the Alternate Workpiece button
        /// </summary>
        public override bool DisplayAlternateWorkpiece
        {
            get { return true; }
        }

        /// <summary>
        /// Whether adapter advisor button is displayed
        /// </summary>
        public override bool CanAccessAdapterAdvisor
        {
            // A flag left out of this class keeps the value from DefaultFeatures.
            get { return true; }
        }
    }


    /// <summary>
    /// The custom plugin for MiviNorv2.0
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class DalnovelPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// The brand for the plugin
        /// </summary>
        public override Brand PluginBrand
        {
            // This value must match the brand passed to the image resources, so that the images
            // and the settings belong to the same brand.
            get { return Brand.Dalnovel; }
        }

        #region IBrandCatalog
        /// <summary>
        /// Created once per plugin instance and returned on every access, so callers share one
        /// image resource object rather than getting a new one each time.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new DalnovelImageResources();

        /// <summary>
        /// The image resources for the plugin
        /// </summary>
        public override IBrandImageResources ImageResources
        {
            get { return _imageResources; }
        }

        /// <summary>
        /// Held as a single instance for the same reason, so every caller sees the same feature set
        /// for the lifetime of the plugin.
        /// </summary>
        private readonly IBrandCatalogFeatures _features = new DalnovelFeatures();

        /// <summary>
        /// The feature/exclusion markers for the plugin
        /// </summary>
        public override IBrandCatalogFeatures Features
        {
            get { return _features; }
        }

        /// <summary>
        /// The EULA for the plugin
        /// </summary>
        public override string EULA
        {
            // The licence text comes from this assembly's resource file, so changing it means
            // rebuilding the plugin rather than editing code.
            get { return Resource.License_Dalnovel; }
        }

        /// <summary>
        /// The help string for the custom solution link on the left hand menu
        /// </summary>
        public override string CustomSolutionHelpString
        {
            // Also read from the resource file, so the link can be changed without touching code.
            get { return Resource.CustomSolutionHelpLink; }
        }
        #endregion

        /// <summary>
        /// The constructor
        /// </summary>
        public DalnovelPlugin()
            : base(null, null, null, null)
        {
            // The base constructor receives four nulls, so these entries are the only brand
            // defaults this plugin contributes. Each setting type is added once; adding the same
            // key twice would throw if the collection is a dictionary, so a new default needs a
            // setting type not already listed here.
            DefaultBrandSettingToValues.Add(BrandSettingType.BeforeStartBackgroundVideo, "https://www.youtube.com/playlist?list=PLYfz_BBrcZh9uxLEYNoBlTYp30sIKxDUc");
            DefaultBrandSettingToValues.Add(BrandSettingType.ApplicationSupportEngineerEmailAddress, "brand.support@toolcatalog.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.BrandTechnicalSupportWebsite, "http://www.toolbrand.example/en/support.html");
            DefaultBrandSettingToValues.Add(BrandSettingType.BrandDistributorLocatorWebsite, "http://www.toolbrand.example/en/distributors.html");
            // The brand enum value is appended to the feed root through string concatenation, so
            // renaming the Dalnovel member changes the feed path.
            DefaultBrandSettingToValues.Add(BrandSettingType.RssUrl, "http://rss.toolcatalog.example/" + Brand.Dalnovel);
            // The verbatim string changes nothing here because the address contains no
            // backslashes.
            DefaultBrandSettingToValues.Add(BrandSettingType.CustomerSupportEngineerRequestWebsite, @"https://chat.toolbrand.example/chat/");
        }
    }

    /// <summary>
    /// The module initializer for this plugin.  This name of this class
    /// must match that specified in the config.xml
    /// </summary>
    [ModuleExport("DalnovelPluginModule", typeof(IModule), InitializationMode = InitializationMode.OnDemand)]
    [Module(ModuleName = "DalnovelPluginModule", OnDemand = true)]
    public class DalnovelPluginModule : IModule
    {
        /// <summary>
        /// This method is called by Prism for the plugin
        /// </summary>
        public void Initialize()
        {
            //for a module that must be initialized via the Initialize() method
        }
    }
}
