/*
 * Melvirix keeps every base default except a 30-unit tile bottom image in place of the base 0.
 */
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.MobilePresenters.Branding
{
	public class MelvirixBranding : BrandingBase
	{
		public MelvirixBranding(ClientBrandingItem brandingItem) : base(brandingItem)
		{
			TileBottomImageHeight = 30;
			AdditionalInit();
		}
	}
}
