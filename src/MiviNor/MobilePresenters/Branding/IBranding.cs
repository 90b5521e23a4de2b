/*
 * Describes the branding applied to tiles, artwork and description areas. It covers colors,
 * brushes, margins and thicknesses, image and logo names with their sizes and alignment, and the
 * underlying ClientBrandingItem. Only the tile image margin and the tile bottom image width are
 * settable; every other member is read-only.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.ProductView;
using System.Windows;

namespace MiviNor.MobilePresenters.Branding
{
	public interface IBranding
	{
		Color BorderColor { get; }
		Thickness TileImageMargin { get; set; }
		string TileBottomImage { get; }
		int TileBottomImageWidth { get; set; }

		int TileBottomLogoHeight { get; }
		string TileBottomLogo { get; }
		Alignment TileBottomLogoAlignment { get; }

		int TileBottomImageHeight { get; }
		Color ArtworkBorderColor { get; }
		Thickness ArtworkBorderThickness { get; }
		string ArtworkBottom { get; }
		IBrush DescriptionBottomBrush { get; }
		IBrush DescriptionBackgroundBrush { get; }
		Color DescriptionTextColor { get; }
		Thickness FeaturesBorderMargin { get; }
		int DescriptionBottomMargin { get; }
		int DescriptionBottomHeight { get; }
		int DescriptionBottomLogoHeight { get; }

		string TileLogoRight { get; }
		string Logo { get; }
		string CustomLogo { get; }

		int CustomLogoHeight { get; }
		string SubLogo { get; }

		ClientBrandingItem BrandingItem { get; }
	}
}
