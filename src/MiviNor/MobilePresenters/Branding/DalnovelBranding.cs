/*
 * Gives the Dalnovel brand its look: a (35, 31, 31) artwork border and a (88, 89, 91) bottom band.
 * The tile logo, tile bottom image and description bottom logo are 18, 24 and 29 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class DalnovelBranding : BrandingBase
	{
		public DalnovelBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor            = Color.FromRgb( 35, 31, 31 );
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 88, 89, 91 ) );
			TileBottomLogoHeight        = 18;
			TileBottomImageHeight       = 24;
			DescriptionBottomLogoHeight = 29;
			AdditionalInit();
		}
	}
}
