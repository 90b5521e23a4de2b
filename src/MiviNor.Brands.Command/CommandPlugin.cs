/*
 * Exports a catalog plugin for the Command brand through MEF so that a composition container can
 * discover it. Each instance builds one image-resource set and one feature set in its field
 * initializers and returns those same objects from its properties. The constructor passes nulls to
 * the base constructor, then fills the base class's default brand settings.
 */
namespace MiviNor.Brands.Command
{
    using System.ComponentModel.Composition;

    using Brands.Remote;

    using Client.BrandInterface;
    using Client.ServicesInterface.Branding;

    using Enumerations.Data;
    using Enumerations.Enum;

    using Resources;

    /// <summary>
    /// The MEF contract is IBrandCatalog, so only imports of that interface match this export.
    /// </summary>
    [Export(typeof(IBrandCatalog))]
    public class CommandPlugin : MiviNorClientPlugin
    {
        #region Fields

        /// <summary>
        /// Created once per plugin instance, so the ImageResources property always returns the same
        /// object.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new CommandImageResources();

        /// <summary>
        /// The Features property returns this object, whose overrides switch off both quick
        /// searches and grant e-commerce access.
        /// </summary>
        private readonly IBrandCatalogFeatures _features = new CommandFeatures();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the plugin's brand.
        /// </summary>
        public override Brand PluginBrand
        {
            get
            {
                return Brand.Command;
            }
        }

        /// <summary>
        /// Gets the image resources.
        /// </summary>
        public override IBrandImageResources ImageResources
        {
            get
            {
                return _imageResources;
            }
        }

        /// <summary>
        /// Gets the features.
        /// </summary>
        public override IBrandCatalogFeatures Features
        {
            get
            {
                return _features;
            }
        }

        /// <summary>
        /// Gets the EULA.
        /// </summary>
        public override string EULA
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the CommandPlugin class.
        /// </summary>
        public CommandPlugin()
            : base(null, null, null, null)
        {
            // Each setting type gets one default entry. These lines run after the base
            // constructor, so DefaultBrandSettingToValues is already set up by then.
            DefaultBrandSettingToValues.Add(BrandSettingType.YouTubeURL, "https://www.youtube.com/playlist?list=PLYfz_BBrcZh8Sf-_uI6zpF5cNx7gkS_gJ");
            DefaultBrandSettingToValues.Add(BrandSettingType.EmailContact, "brand.support@catalog.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.EULAURL, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.Version, "");
            DefaultBrandSettingToValues.Add(BrandSettingType.RssFeedType, "http://rss.catalog.example");
        }

        #endregion
    }
}
