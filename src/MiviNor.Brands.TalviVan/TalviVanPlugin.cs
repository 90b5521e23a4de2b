/*
 * The class is exported through MEF as an IBrandCatalog, so the client can find it. It tells the
 * client which brand it serves and hands out that brand's image resources, its feature flags and
 * an empty EULA. Its constructor fills the inherited default brand settings with a video playlist,
 * a support e-mail, a news feed, a null web link and an empty logo.
 */
using MiviNor.Brands.TalviVan.Resources;
using MiviNor.Brands.Remote;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Enum;
using System.ComponentModel.Composition;
using MiviNor.Enumerations.Data;

namespace MiviNor.Brands.TalviVan
{
    [Export(typeof(IBrandCatalog))]
    public class TalviVanPlugin : MiviNorClientPlugin
    {

        public override Brand PluginBrand
        {
            get
            {
                return Brand.TalviVan;
            }
        }

        public override IBrandImageResources ImageResources
        {
            get 
            {
               // A new resources object is built on every read, and Features does the same.
               return new TalviVanImageResources();
            }
        }

        public override IBrandCatalogFeatures Features
        {
            get 
            {
                return new TalviVanFeatures();      
            }
        }

        public override string EULA
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// All four base constructor arguments are null. Each Add then stores one brand setting and
        /// its default value in the inherited collection.
        /// </summary>
        public TalviVanPlugin() : base(null, null, null, null)
        {
            DefaultBrandSettingToValues.Add(BrandSettingType.YouTubeLink, "https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
            DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "brand.support@tooling-vendor.example");
            DefaultBrandSettingToValues.Add(BrandSettingType.WebLink, null);
            DefaultBrandSettingToValues.Add(BrandSettingType.Logo, string.Empty);
            DefaultBrandSettingToValues.Add(BrandSettingType.ProductNewsURL, "http://rss.tooling-vendor.example/brandfeed");
        }     
    }
}
