/*
 * Gives the Jaltalin brand a transparent artwork border, a centred 18-unit tile logo and a 24-unit
 * description bottom logo. All other values keep the base defaults.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class JaltalinBranding : BrandingBase
	{
		public JaltalinBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor = Color.Transparent;
			TileBottomLogoAlignment = Alignment.Center;
			TileBottomLogoHeight = 18;
			DescriptionBottomLogoHeight = 24;
		}
	}
}
