/*
 * Registers the Quavarix brand with MEF as an IBrandCatalog, exposing its brand value, image
 * resources, feature settings and an empty EULA, and hands a Quavarix product tree loader to the
 * shared plugin base. The constructor fills in the brand's default setting values.
 */
using MiviNor.Brands.Quavarix.Resources;
using MiviNor.Brands.Quavarix.ToolProductTree;
using MiviNor.Brands.Remote;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using VeldaNex;
using System.ComponentModel.Composition;

namespace MiviNor.Brands.Quavarix
{
    [Export(typeof(IBrandCatalog))]
    public class QuavarixPlugin : MiviNorClientPlugin
    {
        /// <summary>
        /// Both helpers are built once per plugin instance, so every read of ImageResources or
        /// Features returns the same object.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new QuavarixImageResources();
        private readonly IBrandCatalogFeatures _features = new QuavarixFeatures();

        public override Enumerations.Enum.Brand PluginBrand => Enumerations.Enum.Brand.Quavarix;

        public override IBrandImageResources ImageResources => _imageResources;

        public override IBrandCatalogFeatures Features => _features;

        public override string EULA => string.Empty;

        /// <summary>
        /// Only the tree loader is given to the base constructor; its other three arguments are
        /// null.
        /// </summary>
        public QuavarixPlugin()
            : base(new QuavarixProductTreeLoader(), null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.CustomerServiceEmailAddress, "brand.support@toolcatalog.example");

            // by default disable the file size quotas for DNC.
            DefaultBrandSettingToValues.Add(BrandSettingType.MCloudDncFileSizeLimitInMb, null);

            //known uninstalled accessory types
            DefaultBrandSettingToValues.Add(BrandSettingType.MCloudDncUninstalledAccessoryTypeIds, string.Empty);

            DefaultBrandSettingToValues.Add(BrandSettingType.RSSUrl, "http://rss.toolcatalog.example");
        }
    }
}
