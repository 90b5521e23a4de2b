/*
 * Sets an RGB (0, 149, 173) artwork border, a white description background with a 17-high bottom
 * strip, and a features border indented 10 on the left. The tile bottom image is 15 high and the
 * description bottom logo 37 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class SelbenoBranding : BrandingBase
    {
        public SelbenoBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionBottomHeight = 17;
            ArtworkBorderColor = Color.FromRgb(0, 149, 173);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomImageHeight = 15;
            DescriptionBottomLogoHeight = 37;

            AdditionalInit();
        }
    }
}
