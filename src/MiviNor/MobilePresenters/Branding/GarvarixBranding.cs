/*
 * Uses RGB (12, 121, 106) for the artwork border and, at first, for the description bottom brush,
 * over a white description background. The description bottom strip is 17 high, the tile bottom
 * logo is left-aligned and 20 high, and the description bottom logo is 40 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class GarvarixBranding : BrandingBase
    {
        public GarvarixBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            DescriptionBottomHeight = 17;
            ArtworkBorderColor = Color.FromRgb(12, 121, 106);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 255, 255));
            TileBottomLogoAlignment = Alignment.Left;

            DescriptionBottomBrush = new SolidColor(Color.FromRgb(12, 121, 106));
            TileBottomLogoHeight = 20;
            DescriptionBottomLogoHeight = 40;

            AdditionalInit();
        }

        protected override void AdditionalInit()
        {
            // Runs last and replaces the solid brush set above. Both gradient stops sit at offset
            // 0.5, so the brush switches from black to RGB (12, 121, 106) at the midpoint with no
            // blend between them.
            DescriptionBottomBrush = new LinearGradient(
                   0,
                   new[] { 0.5, 0.5 },
                   new[]
                   {
                        Color.FromRgb(000,000,000), Color.FromRgb(12, 121, 106),
                   });
        }
    }
}
