/*
 * Sets this branding's display settings. The features border gets a left margin of 10 and the
 * description bottom strip is 17 high. The artwork border and the description bottom brush share
 * RGB (255, 89, 1) over a white description background, and the tile bottom logo is left-aligned.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class ZaltelioBranding : BrandingBase
    {
        public ZaltelioBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionBottomHeight = 17;
            ArtworkBorderColor = Color.FromRgb(255, 89, 1);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomLogoAlignment = Alignment.Left;
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(255, 89, 1));

            AdditionalInit();
        }
    }
}
