/*
 * Sets this branding's layout: a features border indented 10 on the left, a white description
 * background over a 17-high bottom strip, a left-aligned tile bottom logo and a 60-high
 * description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class CaltelinBranding : BrandingBase
    {
        public CaltelinBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings */
            DescriptionBottomHeight = 17;
            ArtworkBorderColor = Color.FromRgb(255, 129, 33);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomLogoAlignment = Alignment.Left;

            // Reuses the artwork border's RGB (255, 129, 33), so changing one colour without the
            // other splits them apart.
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(255, 129, 33));
            DescriptionBottomLogoHeight = 60;

            AdditionalInit();
        }
    }
}
