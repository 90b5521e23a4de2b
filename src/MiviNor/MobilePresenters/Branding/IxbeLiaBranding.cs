/*
 * Gives the IxbeLia brand its look: a (12, 113, 255) artwork border and bottom band over a white
 * description background, a left-aligned tile logo and a 17-unit bottom band. All heights keep the
 * base values.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class IxbeLiaBranding : BrandingBase
	{
		public IxbeLiaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor            = Color.FromRgb( 12, 113, 255 );
			DescriptionBackgroundBrush    = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			TileBottomLogoAlignment         = Alignment.Left;
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 12, 113, 255 ) );
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionBottomHeight       = 17;
			AdditionalInit();
		}
	}
}
