/*
 * Gives the ZenneLia brand a (64, 64, 65) artwork border and bottom band and a 20-unit tile logo;
 * all other values keep the base defaults.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class ZenneLiaBranding : BrandingBase
	{
		public ZenneLiaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor     = Color.FromRgb( 64, 64, 65 );
			DescriptionBottomBrush = new SolidColor( Color.FromRgb( 64, 64, 65 ) );
			TileBottomLogoHeight   = 20;
			AdditionalInit();
		}
	}
}
