/*
 * Gives the ELVIFENAlbefen brand its look: a (0, 56, 73) artwork border and bottom band, black
 * description text and a 17-unit bottom band. It uses a 30-unit tile bottom image and a 57-unit
 * description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class ELVIFENAlbefenBranding : BrandingBase
	{
		public ELVIFENAlbefenBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor          = Color.FromRgb( 0, 0, 0 );
			DescriptionBottomBrush        = new SolidColor( Color.FromRgb( 0, 56, 73 ) );
			DescriptionBottomHeight       = 17;
			ArtworkBorderColor            = Color.FromRgb( 0, 56, 73 );
			// Left, top and right keep the base 10, but the bottom margin drops from 10 to 0.
			TileImageMargin               = new System.Windows.Thickness( 10, 10, 10, 0 );
			TileBottomImageHeight         = 30;
			DescriptionBottomLogoHeight = 57;
			AdditionalInit();
		}
	}
}
