/*
 * Exports the Talrodex brand to MEF as an IBrandCatalog and gives the base plugin its brand value,
 * image resources, feature switches, an empty EULA and a product tree loader. The constructor
 * passes the base a TalrodexProductTreeLoader with nulls for the other three arguments. It then
 * adds default brand settings to the inherited DefaultBrandSettingToValues collection.
 */
using System.ComponentModel.Composition;
using MiviNor.Brands.Talrodex.Resources;
using MiviNor.Brands.Talrodex.ToolProductTree;
using MiviNor.Brands.Remote;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Talrodex
{
    [Export(typeof(IBrandCatalog))]
    public class TalrodexPlugin : MiviNorClientPlugin
    {
        public override Brand PluginBrand
        {
            get { return Brand.Talrodex; }
        }

        /// <summary>
        /// Created once per plugin instance, so every read of ImageResources returns the same
        /// object.
        /// </summary>
        private readonly IBrandImageResources _imageResources = new TalrodexImageResources();

        public override IBrandImageResources ImageResources
        {
            get { return _imageResources; }
        }

        /// <summary>
        /// Like the image resources, one features object is kept and returned on every read of
        /// Features.
        /// </summary>
        private readonly IBrandCatalogFeatures _features = new TalrodexFeatures();

        public override IBrandCatalogFeatures Features
        {
            get { return _features; }
        }

        public override string EULA
        {
            get { return string.Empty; }
        }

        public TalrodexPlugin() : base(new TalrodexProductTreeLoader(), null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.VideoGallery, "https://www.youtube.com/playlist?list=EXAMPLE_PLAYLIST_ID");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "brand.support@vendor.example");
            // The phone number setting is added with a null value, so the key is present but
            // carries no number.
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportPhoneNumber, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.BrandWebLink, "");
            DefaultBrandSettingToValues.Add(BrandSettingType.RssFeedUrl, "http://rss.vendor.example");
        }
    }
}
