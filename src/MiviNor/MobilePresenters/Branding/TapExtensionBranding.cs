/*
 * Gives the TapExtension brand its look: a (34, 34, 34) artwork border and bottom band over a
 * white description background. It also uses a left-aligned tile logo, a 17-unit bottom band and a
 * 40-unit description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class TapExtensionBranding : BrandingBase
	{
		public TapExtensionBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor            = Color.FromRgb( 34, 34, 34 );
			DescriptionBackgroundBrush    = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			TileBottomLogoAlignment         = Alignment.Left;
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 34, 34, 34 ) );
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionBottomHeight       = 17;
			DescriptionBottomLogoHeight = 40;
			AdditionalInit();
		}
	}
}
