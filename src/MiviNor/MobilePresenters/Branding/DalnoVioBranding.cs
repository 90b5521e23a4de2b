/*
 * Gives the DalnoVio brand its look: white text on a (0, 111, 132) description background, an
 * 18-unit tile logo and a 47-unit description bottom logo. The bottom band brush stays null.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class DalnoVioBranding : BrandingBase
	{
		public DalnoVioBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			DescriptionBackgroundBrush = new SolidColor( Color.FromRgb( 0, 111, 132 ) );
			DescriptionTextColor = Color.FromRgb( 255, 255, 255 );
			TileBottomLogoHeight = 18;
			DescriptionBottomLogoHeight = 47;
			AdditionalInit();
		}
	}
}
