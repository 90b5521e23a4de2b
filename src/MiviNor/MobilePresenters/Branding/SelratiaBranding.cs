/*
 * Sets this branding's display settings. The features border gets a left margin of 10 and the
 * description bottom strip is 17 high. The artwork border and the description bottom brush share
 * RGB (52, 134, 155) over a white description background, and the tile bottom logo is
 * left-aligned.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Models;
using System.Windows;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class SelratiaBranding : BrandingBase
    {
        public SelratiaBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionBottomHeight = 17;
            ArtworkBorderColor = Color.FromRgb(52, 134, 155);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomLogoAlignment = Alignment.Left;
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(52, 134, 155));

            AdditionalInit();
        }
    }
}
