/*
 * Gives the RedLine brand its look: black description text and artwork border, a 17-unit bottom
 * band, and tile logo, tile bottom image and description bottom logo heights of 25, 29 and 60. Its
 * AdditionalInit override sets the bottom band brush.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class RedLineBranding : BrandingBase
	{
		public RedLineBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			FeaturesBorderMargin          = new System.Windows.Thickness( 10, 0, 0, 0 );
			DescriptionTextColor          = Color.FromRgb( 0, 0, 0 );
			ArtworkBorderColor            = Color.FromRgb( 0, 0, 0 );
			DescriptionBottomHeight       = 17;
			TileBottomLogoHeight          = 25;
			TileBottomImageHeight         = 29;
			DescriptionBottomLogoHeight   = 60;
			AdditionalInit();
		}

		protected override void AdditionalInit()
		{
			// Two colours, red (208, 32, 46) and black, both at offset 0.5. The constructor
			// assigns no DescriptionBottomBrush, so nothing earlier is replaced.
			DescriptionBottomBrush = new LinearGradient( 0, new[] { 0.5, 0.5 }, new[] { Color.FromRgb( 208, 32, 46 ), Color.FromRgb( 0, 0, 0 ) } );
		}
	}
}
