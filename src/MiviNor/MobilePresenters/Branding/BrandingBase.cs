/*
 * Holds one brand's visual settings (colours, sizes, margins and image paths), which callers read
 * through IBranding. The constructor gives every value a default, then builds seven asset paths
 * from the brand's folder name. Each brand subclass runs this constructor first and then
 * overwrites the values it differs on through the protected setters. Most subclasses then call
 * AdditionalInit, so an override can change values after all the constructor assignments.
 */
using System;
using System.Windows;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using Color = MiviNor.CommonMobile.Models.Color;

namespace MiviNor.MobilePresenters.Branding
{
	public class BrandingBase : IBranding
	{
		/// <summary>
		/// This body runs before any subclass constructor body, so every value set here is a
		/// default that a subclass may overwrite. The property initializers (ArtworkBorderThickness
		/// 1, FeaturesBorderMargin 10,0,0,0) have already run when it starts.
		/// </summary>
		public BrandingBase( ClientBrandingItem brandingItem )
		{
			BorderColor = Color.FromRgb( 171, 171, 171 );
			ArtworkBorderColor = Color.White;
			DescriptionBottomHeight = 9;
			DescriptionTextColor = Color.Black;
			DescriptionBottomLogoHeight = 30;
			CustomLogoHeight = 10;
			// A single argument puts 10 on all four sides; ELVIFENAlbefen replaces this with a
			// zero bottom margin.
			TileImageMargin = new Thickness( 10 );
			TileBottomImageHeight = 0;
			// Stays -1 unless a subclass assigns a width, as Zalvivia does with 160 in its
			// AdditionalInit.
			TileBottomImageWidth = -1;
			TileBottomLogoHeight = 0;
			BrandingItem = brandingItem;

			// Reads BrandingItem, so it must follow the assignment above; a null brandingItem
			// throws here. The folder is the lower-cased Brand name, e.g. Brand Miletix gives
			// "/Icons/FromDesktop/branding/miletix/logo.png".
			String folder = BrandingItem.Brand.ToString().ToLowerInvariant();
			TileBottomImage = String.Format( "/Icons/FromDesktop/branding/{0}/tilebottom.png", folder );
			TileBottomLogo = String.Format( "/Icons/FromDesktop/branding/{0}/tilelogo.png", folder );
			TileLogoRight = String.Format( "/Icons/FromDesktop/branding/{0}/tilelogoright.png", folder );
			ArtworkBottom = String.Format( "/Icons/FromDesktop/branding/{0}/artworkbottom.png", folder );
			CustomLogo = String.Format( "/Icons/FromDesktop/branding/{0}/customlogo.png", folder );
			Logo = String.Format( "/Icons/FromDesktop/branding/{0}/logo.png", folder );
			SubLogo = String.Format( "/Icons/FromDesktop/branding/{0}/sublogo.png", folder );
		}

		public Color BorderColor { get; protected set; }

		/// <summary>
		/// This, TileBottomImageWidth and DescriptionBottomLogoHeight have public setters, so code
		/// outside the brand classes can change them after construction.
		/// </summary>
		public Thickness TileImageMargin { get; set; }

		public Thickness ArtworkBorderThickness { get; protected set; } = new Thickness( 1 );

		public int TileBottomImageHeight { get; protected set; }

		public String TileBottomImage { get; protected set; }

		public int TileBottomImageWidth { get; set; }

		public int TileBottomLogoHeight { get; protected set; }

		public String TileBottomLogo { get; protected set; }

		/// <summary>
		/// Not assigned here, so it holds the enum's default value until a subclass chooses Left or
		/// Center.
		/// </summary>
		public Alignment TileBottomLogoAlignment { get; protected set; }

		public Thickness FeaturesBorderMargin { get; protected set; } = new Thickness( 10, 0, 0, 0 );

		public Color ArtworkBorderColor { get; protected set; }

		public String ArtworkBottom { get; protected set; }

		/// <summary>
		/// Has no default, so it stays null unless a subclass assigns it; Meltazo, for example,
		/// never does.
		/// </summary>
		public IBrush DescriptionBottomBrush { get; protected set; }

		/// <summary>
		/// No constructor here assigns it, so it reads 0.
		/// </summary>
		public int DescriptionBottomMargin { get; protected set; }

		public int DescriptionBottomHeight { get; protected set; }

		public int DescriptionBottomLogoHeight { get; set; }

		/// <summary>
		/// Also has no default and stays null unless a subclass assigns it.
		/// </summary>
		public IBrush DescriptionBackgroundBrush { get; protected set; }

		public Color DescriptionTextColor { get; protected set; }

		public String TileLogoRight { get; protected set; }

		public String Logo { get; protected set; }

		public String CustomLogo { get; protected set; }

		public int CustomLogoHeight { get; protected set; }

		public String SubLogo { get; protected set; }

		public ClientBrandingItem BrandingItem { get; protected set; }

		/// <summary>
		/// The base constructor never calls this hook. An override runs only when a subclass
		/// constructor calls it, after that constructor's own assignments; CalteLor, RedLine and
		/// Zalvivia depend on that order.
		/// </summary>
		protected virtual void AdditionalInit()
		{
		}
	}
}
