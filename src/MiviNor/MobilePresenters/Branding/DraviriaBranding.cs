/*
 * Sets two sizes only, a 23-high tile bottom image and a 47-high description bottom logo, before
 * AdditionalInit runs. All colours stay as the base class set them.
 */
using MiviNor.Client.Infrastructure.Managers;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class DraviriaBranding : BrandingBase
    {
        public DraviriaBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            TileBottomImageHeight = 23;
            DescriptionBottomLogoHeight = 47;

            AdditionalInit();
        }
    }
}
