/*
 * Defines the QuaroFen brand catalog and exports it to MEF as an IBrandCatalog. Fields hold the
 * brand's image resources and feature set, and the overridden properties return them. The
 * constructor fills the default brand settings.
 */
using MiviNor.Brands.QuaroFen.Resources;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Brands.Remote;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System;
using System.ComponentModel.Composition;

namespace MiviNor.Brands.QuaroFen
{
	[Export(typeof(IBrandCatalog))]
	public class QuaroFenPlugin : MiviNorClientPlugin
	{
		/// <summary>
		/// Both objects are created once per plugin instance, so every read of ImageResources or
		/// Features returns the same object.
		/// </summary>
		private readonly IBrandImageResources _imageResources = new QuaroFenImageResources();
		private readonly IBrandCatalogFeatures _features = new QuaroFenFeatures();
		public override Brand PluginBrand
		{ get { return Brand.QuaroFen; } }

		public override IBrandImageResources ImageResources
		{ get { return _imageResources; } }

		public override IBrandCatalogFeatures Features
		{ get { return _features; } }

		/// <summary>
		/// The brand supplies no licence text, only an empty string.
		/// </summary>
		public override string EULA
		{ get { return String.Empty; } }

		/// <summary>
		/// All four base constructor arguments are passed as null.
		/// </summary>
		public QuaroFenPlugin() : base(null, null, null, null)
		{
			DefaultBrandSettingToValues.Add(BrandSettingType.TutorialVids, "https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
			DefaultBrandSettingToValues.Add(BrandSettingType.SupportTicketEmail, "support@vendor.example");
			// The analytics account has a null default. The RSS info entry below is an empty
			// string instead.
			DefaultBrandSettingToValues.Add(BrandSettingType.GoogleAnalyticsSvcAccntEmail, null);
			DefaultBrandSettingToValues.Add(BrandSettingType.RSSAdditionalInfoUrl, "");
			// The interpolated enum becomes its member name, giving a path ending in /QuaroFen.
			DefaultBrandSettingToValues.Add(BrandSettingType.RssUrl, $"http://rss.vendor.example/{Brand.QuaroFen}");
		}
	}
}
