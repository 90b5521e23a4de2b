/*
 * Gives the Pelvavel brand its look: an orange (255, 89, 1) artwork border and bottom band over a
 * white description background. It also uses a left-aligned tile logo and a 17-unit bottom band.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class PelvavelBranding : BrandingBase
	{
		public PelvavelBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionBottomHeight = 17;
			ArtworkBorderColor = Color.FromRgb( 255, 89, 1 );
			DescriptionBackgroundBrush = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			TileBottomLogoAlignment = Alignment.Left;
			DescriptionBottomBrush = new SolidColor( Color.FromRgb( 255, 89, 1 ) );
			AdditionalInit();
		}
	}
}
