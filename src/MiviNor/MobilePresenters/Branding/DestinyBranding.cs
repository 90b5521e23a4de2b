/*
 * Sets white description text, an RGB (38, 81, 138) artwork border, a features border indented 10
 * on the left, and sizes of 25 for the tile bottom logo, 26 for the tile bottom image and 30 for
 * the description bottom logo.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class DestinyBranding : BrandingBase
    {
        public DestinyBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            FeaturesBorderMargin = new Thickness(10, 0, 0, 0);

            /* display settings*/
            ArtworkBorderColor = Color.FromRgb(38, 81, 138);
            DescriptionTextColor = Color.FromRgb(255, 255, 255);

            TileBottomLogoHeight = 25;
            TileBottomImageHeight = 26;
            DescriptionBottomLogoHeight = 30;

            AdditionalInit();
        }

        /// <summary>
        /// Runs at the end of the constructor and sets the description background to a four-stop
        /// linear gradient at offsets 0, 0.33, 0.66 and 1. Every RGB component drops from each stop
        /// to the next. It also sets TileBottomImageHeight to 26, the same value the constructor
        /// gives it.
        /// </summary>
        protected override void AdditionalInit()
        {
            DescriptionBackgroundBrush = new LinearGradient(
            0,
            new[] { 0.00, 0.33, 0.66, 1.00 },
            new[]
            {
                Color.FromRgb(83, 115, 156),
                Color.FromRgb(67, 96, 134),
                Color.FromRgb(51, 77, 112),
                Color.FromRgb(36, 59, 91),
            });

            TileBottomImageHeight = 26;
        }
    }
}
