/*
 * Gives the BridaZo brand its look: one blue (65, 99, 157) fills the description background, the
 * artwork border and the bottom band. The description text is white, the bottom band is 5 high,
 * and the tile logo and tile bottom image are each 30 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class BridaZoBranding : BrandingBase
	{
		public BridaZoBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor          = Color.FromRgb( 255, 255, 255 );
			DescriptionBackgroundBrush    = new SolidColor( Color.FromRgb( 65, 99, 157 ) );
			ArtworkBorderColor            = Color.FromRgb( 65, 99, 157 );
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 65, 99, 157 ) );
			DescriptionBottomHeight       = 5;
			// Four equal sides, the same as Thickness(4), replacing the base border of 1.
			ArtworkBorderThickness        = new System.Windows.Thickness( 4, 4, 4, 4 );
			TileBottomLogoHeight          = 30;
			TileBottomImageHeight         = 30;
			DescriptionBottomLogoHeight   = 24;
			AdditionalInit();
		}
	}
}
