/*
 * Gives the ElrenorTool brand its look: one blue (4, 97, 157) colours the description text, the
 * artwork border and the bottom band, over a white description background. The bottom band is 17
 * high, the tile bottom image 20 and the description bottom logo 100.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class ElrenorToolBranding : BrandingBase
	{
		public ElrenorToolBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor          = Color.FromRgb( 4, 97, 157 );
			DescriptionBackgroundBrush    = new SolidColor( Color.FromRgb( 255, 255, 255 ) );
			ArtworkBorderColor            = Color.FromRgb( 4, 97, 157 );
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 4, 97, 157 ) );
			DescriptionBottomHeight       = 17;
			TileBottomImageHeight         = 20;
			DescriptionBottomLogoHeight = 100;
			AdditionalInit();
		}
	}
}
