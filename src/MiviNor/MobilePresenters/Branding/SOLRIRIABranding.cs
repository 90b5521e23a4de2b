/*
 * Sets a white description background with a 17-high bottom strip, and RGB (0, 20, 137) for both
 * the artwork border and the description bottom brush. The description text is black and the tile
 * bottom logo is left-aligned and 16 high. The features border has a left margin of 10, and the
 * description bottom logo is 18 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class SOLRIRIABranding : BrandingBase
    {
        public SOLRIRIABranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionBottomHeight = 17;
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomLogoAlignment = Alignment.Left;

            ArtworkBorderColor = Color.FromRgb(0, 20, 137);
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(0, 20, 137));
            DescriptionTextColor = Color.FromRgb(0, 0, 0);

            TileBottomLogoHeight = 16;
            DescriptionBottomLogoHeight = 18;

            AdditionalInit();
        }
    }
}
