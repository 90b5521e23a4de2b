/*
 * Lanmetor keeps every base default except a 30-unit tile logo and a 50-unit description bottom
 * logo.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class LanmetorBranding : BrandingBase
	{
		public LanmetorBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			TileBottomLogoHeight = 30;
			DescriptionBottomLogoHeight = 50;
		}
	}
}
