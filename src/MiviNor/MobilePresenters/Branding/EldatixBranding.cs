/*
 * Gives the Eldatix brand its look: a (64, 64, 65) artwork border and bottom band over a (255,
 * 242, 0) description background. The tile logo, tile bottom image and description bottom logo are
 * all 24 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class EldatixBranding : BrandingBase
	{
		public EldatixBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor          = Color.FromRgb( 64, 64, 65 );
			DescriptionBottomBrush      = new SolidColor( Color.FromRgb( 64, 64, 65 ) );
			DescriptionBackgroundBrush  = new SolidColor( Color.FromRgb( 255, 242, 0 ) );
			TileBottomLogoHeight        = 24;
			TileBottomImageHeight       = 24;
			DescriptionBottomLogoHeight = 24;
			AdditionalInit();
		}
	}
}
