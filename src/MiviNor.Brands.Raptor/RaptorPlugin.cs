/*
 * Defines the Raptor brand plugin, which MEF discovers as an IBrandCatalog. It supplies Raptor's
 * image resources, feature set, brand value and default brand settings to the MiviNorClientPlugin
 * base.
 */
using System.ComponentModel.Composition;
using MiviNor.Brands.Raptor.Resources;
using MiviNor.Brands.Remote;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Brands.Raptor
{
   /// <summary>
   /// MEF exports this type under the IBrandCatalog contract, so any import of that contract can
   /// find it.
   /// </summary>
   [Export(typeof(IBrandCatalog))]
   public class RaptorPlugin : MiviNorClientPlugin
   {
      /// <summary>
      /// Each property returns one instance built when the plugin is constructed, so every caller
      /// shares the same object.
      /// </summary>
      private readonly IBrandImageResources _imageResources = new RaptorImageResources();
      public override IBrandImageResources ImageResources { get { return _imageResources; } }

      private readonly IBrandCatalogFeatures _features = new RaptorFeatures();
      public override IBrandCatalogFeatures Features { get { return _features; } }

      public override Brand PluginBrand { get { return Brand.Raptor;} }
      public override string EULA { get { return string.Empty; } }

      /// <summary>
      /// The constructor fills in default values for this brand's settings.
      /// </summary>
      public RaptorPlugin()
      {
         DefaultBrandSettingToValues.Add(BrandSettingType.VideoLink, "https://www.youtube.com/playlist?list=PLACEHOLDER_PLAYLIST_ID");
         DefaultBrandSettingToValues.Add(BrandSettingType.SupportEmail, "Raptor.support@vendor.example");
         DefaultBrandSettingToValues.Add(BrandSettingType.Website, null);
         DefaultBrandSettingToValues.Add(BrandSettingType.InfoURL, "");
         DefaultBrandSettingToValues.Add(BrandSettingType.RSSLink, "http://rss.vendor.example");
      }
   }
}
