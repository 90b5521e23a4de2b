using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	/// <summary>
	/// Gives the Zalvivia brand its look: white text on a (75, 130, 50) description background and
	/// a (64, 64, 65) artwork border. Its AdditionalInit override fixes the tile bottom image
	/// width.
	/// </summary>
	public class ZalviviaBranding : BrandingBase
	{
		public ZalviviaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor          = Color.FromRgb( 64, 64, 65 );
			DescriptionBackgroundBrush  = new SolidColor( Color.FromRgb( 75, 130, 50 ) );
			DescriptionTextColor        = Color.FromRgb( 255, 255, 255 );
			TileBottomLogoHeight        = 35;
			TileBottomImageHeight       = 18;
			DescriptionBottomLogoHeight = 35;
			AdditionalInit();
		}

		protected override void AdditionalInit()
		{
			// Runs after the constructor's assignments and replaces the base width of -1 with 160.
			TileBottomImageWidth = 160;
		}
	}
}
