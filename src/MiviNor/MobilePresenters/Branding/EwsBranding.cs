/*
 * Sets a white description background and an RGB (0, 0, 255) description bottom brush with a
 * bottom height of 0. The tile bottom logo is left-aligned, and the features border has a margin
 * of 10 on the left and 3 at the bottom. The tile bottom image is 30 high and the description
 * bottom logo 17 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class EwsBranding : BrandingBase
    {
        public EwsBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 3);

            /* display settings*/
            DescriptionBottomHeight = 0;
            ArtworkBorderColor = Color.FromRgb(38, 81, 138);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(0, 0, 255));
            TileBottomLogoAlignment = Alignment.Left;

            TileBottomImageHeight = 30;
            DescriptionBottomLogoHeight = 17;

            AdditionalInit();
        }
    }
}
