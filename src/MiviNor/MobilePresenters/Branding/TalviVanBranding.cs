/*
 * TalviVan keeps the base defaults except a 20-unit tile logo and a custom logo raised from the
 * base 10 to 30.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class TalviVanBranding : BrandingBase
	{
		public TalviVanBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			TileBottomLogoHeight = 20;
			CustomLogoHeight = 30;
		}
	}
}
