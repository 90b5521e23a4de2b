/*
 * Gives the Jalrovik brand its look: a (36, 132, 198) artwork border and bottom band, black
 * description text and a 17-unit bottom band. The tile logo is 30 high and the description bottom
 * logo 40.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class JalrovikBranding : BrandingBase
	{
		public JalrovikBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin = new System.Windows.Thickness( 10, 0, 0, 0 );
			ArtworkBorderColor = Color.FromRgb( 36, 132, 198 );
			DescriptionTextColor = Color.FromRgb( 0, 0, 0 );
			DescriptionBottomHeight = 17;
			DescriptionBottomBrush = new SolidColor( Color.FromRgb( 36, 132, 198 ) );
			TileBottomLogoHeight = 30;
			DescriptionBottomLogoHeight = 40;
			AdditionalInit();
		}
	}
}
