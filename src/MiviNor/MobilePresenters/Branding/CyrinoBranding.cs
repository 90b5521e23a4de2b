/*
 * Gives the Cyrino brand its look: a blue (0, 115, 187) artwork border and bottom band over a
 * white description background. It also uses a left-aligned tile logo, a 17-unit bottom band and a
 * 128-unit description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class CyrinoBranding : BrandingBase
	{
		public CyrinoBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionBottomHeight       = 17;
			ArtworkBorderColor            = Color.FromRgb( 0, 115, 187 );
			DescriptionBackgroundBrush    = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			TileBottomLogoAlignment         = Alignment.Left;
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 0, 115, 187 ) );
			DescriptionBottomLogoHeight = 128;
			AdditionalInit();
		}
	}
}
