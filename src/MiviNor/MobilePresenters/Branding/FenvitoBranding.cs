/*
 * Gives this branding black description text on a solid RGB (211, 211, 211) background. The
 * features border gets a left margin of 10, the tile bottom image is 20 high and the description
 * bottom logo 80 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class FenvitoBranding : BrandingBase
    {
        public FenvitoBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionTextColor = Color.FromRgb(0, 0, 0);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(211, 211, 211));

            TileBottomImageHeight = 20;
            DescriptionBottomLogoHeight = 80;

            AdditionalInit();
        }
    }
}
