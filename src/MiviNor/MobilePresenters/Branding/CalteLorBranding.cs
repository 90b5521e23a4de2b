/*
 * Gives the CalteLor brand its look: a red (207, 32, 46) artwork border and bottom band, white
 * description text and a 17-unit bottom band. Its AdditionalInit override runs last and sets the
 * bottom logo height.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class CalteLorBranding : BrandingBase
	{
		public CalteLorBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			ArtworkBorderColor            = Color.FromRgb( 207, 32, 46 );
			DescriptionTextColor          = Color.FromRgb( 255, 255, 255 );
			DescriptionBottomHeight       = 17;
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 207, 32, 46 ) );
			TileBottomLogoHeight          = 24;
			TileBottomImageHeight         = 30;
			// The AdditionalInit call on the next line overwrites this value, so
			// DescriptionBottomLogoHeight ends at 60, not 100.
			DescriptionBottomLogoHeight = 100;
			AdditionalInit();
		}

		protected override void AdditionalInit()
		{
			DescriptionBottomLogoHeight = 60;
		}
	}
}
