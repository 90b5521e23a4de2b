/*
 * Gives the Totem brand its look: a (34, 34, 34) artwork border with a (250, 241, 115) bottom band
 * 17 high and a left-aligned tile logo. The tile logo is 40 high and the description bottom logo
 * 53.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class TotemBranding : BrandingBase
	{
		public TotemBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor            = Color.FromRgb( 34, 34, 34 );
			TileBottomLogoAlignment         = Alignment.Left;
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 250, 241, 115 ) );
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionBottomHeight       = 17;
			TileBottomLogoHeight          = 40;
			DescriptionBottomLogoHeight = 53;
			AdditionalInit();
		}
	}
}
