/*
 * Sets sizes only: description bottom height 0, tile bottom image 30 and description bottom logo
 * 17. Every other setting keeps the value the base constructor gave it.
 */
using MiviNor.Client.Infrastructure.Managers;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class BraririoBranding : BrandingBase
    {
        public BraririoBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            DescriptionBottomHeight = 0;
            TileBottomImageHeight = 30;
            DescriptionBottomLogoHeight = 17;

            AdditionalInit();
        }
    }
}
