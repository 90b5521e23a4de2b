/*
 * Gives the Valvilia brand its look: a (0, 108, 183) artwork border and bottom band. The tile
 * logo, tile bottom image and description bottom logo are 20, 24 and 14 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class ValviliaBranding : BrandingBase
	{
		public ValviliaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor          = Color.FromRgb( 0, 108, 183 );
			DescriptionBottomBrush      = new SolidColor( Color.FromRgb( 0, 108, 183 ) );
			TileBottomLogoHeight        = 20;
			TileBottomImageHeight       = 24;
			DescriptionBottomLogoHeight = 14;
			AdditionalInit();
		}
	}
}
