/*
 * Gives this branding white description text on a solid RGB (24, 65, 113) description background.
 * The features border gets a left margin of 10, the tile bottom image is 20 high and the
 * description bottom logo 85 high, and AdditionalInit runs last.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class BribeRixBranding : BrandingBase
    {
        public BribeRixBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionTextColor = Color.FromRgb(255, 255, 255);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(24, 65, 113));

            TileBottomImageHeight = 20;
            DescriptionBottomLogoHeight = 85;

            AdditionalInit();
        }
    }
}
