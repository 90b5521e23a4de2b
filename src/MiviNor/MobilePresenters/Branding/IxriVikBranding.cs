/*
 * Uses RGB (64, 64, 65) for the border, the artwork border and the description bottom brush over a
 * solid RGB (255, 210, 0) description background. The tile bottom logo and the description bottom
 * logo are both 13 high, and the tile bottom image is 23 high.
 */
using MiviNor.Client.Infrastructure.Managers;
using System.Windows;
using MiviNor.CommonMobile.Models;
using LocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Branding
{
    public class IxriVikBranding : BrandingBase
    {
        public IxriVikBranding(ClientBrandingItem brandingItem) : base(brandingItem)
        {
            /* display settings*/
            BorderColor = Color.FromRgb(64, 64, 65);
            ArtworkBorderColor = Color.FromRgb(64, 64, 65);
            DescriptionBackgroundBrush = new SolidColor(Color.FromRgb(255, 210, 0));
            DescriptionBottomBrush = new SolidColor(Color.FromRgb(64, 64, 65));

            TileBottomLogoHeight = 13;
            TileBottomImageHeight = 23;
            DescriptionBottomLogoHeight = 13;

            AdditionalInit();
        }
    }
}
