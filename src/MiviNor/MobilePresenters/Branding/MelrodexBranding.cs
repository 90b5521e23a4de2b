/*
 * Gives the Melrodex brand a transparent artwork border, an 18-unit tile bottom image in place of
 * the base 0, and a 24-unit description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Branding
{
	public class MelrodexBranding : BrandingBase
	{
		public MelrodexBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			ArtworkBorderColor        = Color.Transparent;
			TileBottomImageHeight     = 18;
			DescriptionBottomLogoHeight = 24;
		}
	}
}
