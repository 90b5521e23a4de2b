/*
 * Gives the Raptor brand its look: a (0, 71, 143) description background and outer border with
 * white text, and a 4-unit (255, 108, 0) artwork border. The tile logo is 28 high, the tile bottom
 * image 32 and the description bottom logo 40.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class RaptorBranding : BrandingBase
	{
		public RaptorBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			DescriptionBackgroundBrush  = new SolidColor( Color.FromRgb( 0, 71, 143 ) );
			ArtworkBorderColor          = Color.FromRgb( 255, 108, 0 );
			// No other brand changes BorderColor from the base (171, 171, 171).
			BorderColor                 = Color.FromRgb( 0, 71, 143 );
			// Replaces the base height of 9 with 0.
			DescriptionBottomHeight     = 0;
			FeaturesBorderMargin        = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor        = Color.FromRgb( 255, 255, 255 );
			ArtworkBorderThickness      = new System.Windows.Thickness( 4, 4, 4, 4 );
			TileBottomLogoHeight        = 28;
			TileBottomImageHeight       = 32;
			DescriptionBottomLogoHeight = 40;
			AdditionalInit();
		}
	}
}
