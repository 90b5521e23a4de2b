/*
 * NorvaVia keeps every base default except an 80-unit description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class NorvaViaBranding : BrandingBase
	{
		public NorvaViaBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			DescriptionBottomLogoHeight = 80;
		}
	}
}
