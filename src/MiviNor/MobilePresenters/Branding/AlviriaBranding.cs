/*
 * Gives the Alviria brand its look: the base constructor sets the defaults and asset paths, then
 * this constructor applies a blue (0, 122, 202) artwork border and bottom band, a white
 * description background and a centred 20-unit tile logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class AlviriaBranding : BrandingBase
	{
		public AlviriaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			// Thickness takes left, top, right, bottom, so this keeps the base left margin of 10
			// and adds 3 at the bottom.
			FeaturesBorderMargin = new System.Windows.Thickness( 10, 0, 0, 3 );
			DescriptionBottomHeight = 15;
			ArtworkBorderColor = Color.FromRgb( 0, 122, 202 );
			DescriptionBackgroundBrush = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			TileBottomLogoAlignment = Alignment.Center;
			DescriptionBottomBrush = new SolidColor( Color.FromRgb( 0, 122, 202 ) );
			TileBottomLogoHeight = 20;
			AdditionalInit();
		}
	}
}
