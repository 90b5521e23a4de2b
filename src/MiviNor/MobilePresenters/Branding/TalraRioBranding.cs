/*
 * TalraRio keeps every base default except a 75-unit description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class TalraRioBranding : BrandingBase
	{
		public TalraRioBranding( ClientBrandingItem brandingItem ) : base( brandingItem )
		{
			DescriptionBottomLogoHeight = 75;
		}
	}
}
